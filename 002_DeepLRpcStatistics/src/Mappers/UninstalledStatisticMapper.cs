/*
 * Tags the outgoing message with the UninstallSetupDeclined event ID and reads nothing from the
 * uninstalled statistic.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class UninstalledStatisticMapper : IStatisticMapper<UninstalledStatistic>
{
    public void Apply(UninstalledStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = EventID.UninstallSetupDeclined;
    }
}
