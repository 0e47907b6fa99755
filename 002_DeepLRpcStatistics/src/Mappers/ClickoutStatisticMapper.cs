/*
 * Maps a click-out to an external page. The click-out type chooses the event ID, and ClickoutData
 * carries the campaign identifiers and, when known, the visited URL.
 */
#nullable enable

using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class ClickoutStatisticMapper : IStatisticMapper<ClickoutStatistic>
{
    /// <inheritdoc />
    public void Apply(ClickoutStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        // AppUpdated and AppUpdatedReleaseNotes report the same event, so the event ID alone can't
        // tell them apart.
        statisticToSend.EventId = statisticToMap.Type switch
        {
            ClickoutStatistic.ClickoutType.AppReinstall => EventID.ClickoutOnAppReinstall,
            ClickoutStatistic.ClickoutType.AppUpdated or ClickoutStatistic.ClickoutType.AppUpdatedReleaseNotes => EventID.ClickoutOnAppUpdated,
            ClickoutStatistic.ClickoutType.TranslatorProPlanClicked => EventID.ClickoutOnTransPro,
            ClickoutStatistic.ClickoutType.WritePlanClicked => EventID.ClickoutOnWritePro,
            _ => EventID.Unset,
        };

        statisticToSend.ClickoutData = new ClickoutData
        {
            Cid = statisticToMap.Cid.ToString(),
            UtmSource = ClickoutStatistic.UtmSource,
            UtmMedium = statisticToMap.UtmMedium,
        };

        // Optional fields are assigned only when present. Assigning null to a protobuf string
        // field throws, while leaving it unassigned sends the default empty string.
        if (statisticToMap.UtmCampaign is not null)
        {
            statisticToSend.ClickoutData.UtmCampaign = statisticToMap.UtmCampaign;
        }

        if (statisticToMap.VisitedUrl is not null)
        {
            statisticToSend.ClickoutData.Url = statisticToMap.VisitedUrl.FullPath;
        }
    }
}
