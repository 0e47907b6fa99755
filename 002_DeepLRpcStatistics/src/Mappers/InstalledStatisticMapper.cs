/*
 * Marks an installation: every InstalledStatistic maps to the same installed event, and nothing
 * else is read from it.
 */
namespace DeepL.Rpc.Statistics.Mappers;

using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

internal class InstalledStatisticMapper : IStatisticMapper<InstalledStatistic>
{
    public void Apply(InstalledStatistic statisticToMap, WindowsStatistic statisticToSend) => statisticToSend.EventId = EventID.WindowsTranslationInstalled;
}
