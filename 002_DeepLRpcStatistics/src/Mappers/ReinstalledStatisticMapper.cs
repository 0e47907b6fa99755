/*
 * Tags the outgoing WindowsStatistic as a Reinstalled event without reading any field of the
 * incoming statistic.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class ReinstalledStatisticMapper : IStatisticMapper<ReinstalledStatistic>
{
    public void Apply(ReinstalledStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = EventID.Reinstalled;
    }
}
