/*
 * A typed mapper copies data from one Statistic subtype onto an outgoing WindowsStatistic. Default
 * interface members bridge it to the non-generic IStatisticMapper, so a mapper can be found
 * through GetStatisticType and then called with a base Statistic.
 */
using System;
using DeepL.Models.Statistics;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics;

public interface IStatisticMapper<in TStatistic> : IStatisticMapper
    where TStatistic : Statistic
{
    void Apply(TStatistic statisticToMap, WindowsStatistic statisticToSend);

    Type IStatisticMapper.GetStatisticType()
    {
        return typeof(TStatistic);
    }

    void IStatisticMapper.Apply(Statistic statisticToMap, WindowsStatistic statisticToSend)
    {
        // The cast throws InvalidCastException for any statistic that is not a TStatistic, so
        // callers must pick the mapper whose GetStatisticType matches the runtime type.
        Apply((TStatistic)statisticToMap, statisticToSend);
    }
}
