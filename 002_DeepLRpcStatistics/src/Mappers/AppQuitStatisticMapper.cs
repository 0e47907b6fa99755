/*
 * Marks the outgoing statistic as an application-quit event. No field of the source statistic is
 * read, and no payload is attached.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class AppQuitStatisticMapper : IStatisticMapper<AppQuitStatistic>
{
    /// <inheritdoc />
    public void Apply(AppQuitStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = EventID.ApplicationQuit;
    }
}
