/*
 * Reports a fast-full close as its own event, passing along the source statistic's Process value
 * in ClosedFastData.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class ClosedStatisticMapper : IStatisticMapper<ClosedStatistic>
{
    /// <inheritdoc />
    public void Apply(ClosedStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = EventID.FastFullClosed;
        statisticToSend.ClosedFastData = new ClosedData()
        {
            Process = statisticToMap.Process,
        };
    }
}
