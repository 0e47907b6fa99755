/*
 * Declares the contracts for sending statistics: a converter builds a WindowsStatistic from a
 * domain Statistic, mappers report a statistic type and apply a Statistic onto a WindowsStatistic,
 * and a listener receives a sent statistic with its success flag.
 */
using DeepL.Models.Statistics;
using DeepL.Pb.Analytics.Windows;
using System;

namespace DeepL.Rpc.Statistics
{
    public interface ISentStatisticListener
    {
        void CreateAndPublishSentStatistic(
            WindowsStatistic statistic,
            bool wasSentSuccessful);
    }

    public interface IStatisticMapper
    {
        public Type GetStatisticType();
        public void Apply(Statistic statisticToMap, WindowsStatistic statisticToSend);
    }

    public interface IWindowsStatisticConverter
    {
        WindowsStatistic Convert(Models.Statistics.Statistic statistic);
    }
}
