/*
 * Maps a user's action on the document translation plan to the matching Windows event ID. Only
 * EventId is written, and no data payload is attached.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class DocumentTranslationPlanStatisticMapper : IStatisticMapper<DocumentTranslationPlanStatistic>
{
    public void Apply(
        DocumentTranslationPlanStatistic statisticToMap, 
        WindowsStatistic statisticToSend)
    {
        // Any action other than the three listed falls to default, which for an enum is the member
        // whose value is zero.
        statisticToSend.EventId = statisticToMap.UserAction switch
        {
            DocumentTranslationPlanStatistic.Action.Extend => EventID.WinDocumentTranslationPlanExtended,
            DocumentTranslationPlanStatistic.Action.Cancel => EventID.WinDocumentTranslationPlanCancelled,
            DocumentTranslationPlanStatistic.Action.Restart => EventID.WinDocumentTranslationPlanReset,
            _ =>
                // Map to default value
                default,
        };
    }
}
