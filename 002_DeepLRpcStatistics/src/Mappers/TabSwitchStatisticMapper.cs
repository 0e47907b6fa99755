/*
 * Reports a translator tab switch as a single TabSwitch event. Both the switch type in
 * TranslatorTabSwitchData and the message's PageId are derived from the same tab value.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class TabSwitchStatisticMapper : IStatisticMapper<TabSwitchStatistic>
{
    public void Apply(TabSwitchStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = EventID.TabSwitch;

        // Document translation and Assistant map to the upsell switch types and the other three to
        // plain ones; an unlisted tab gives TabSwitchUndefined.
        statisticToSend.TranslatorTabSwitchData = new TranslatorTabSwitchData()
        {
            TranslatorTabSwitchType = statisticToMap.SwitchedTab switch
            {
                TabSwitchStatistic.Tab.TextTranslation => TranslatorTabSwitchType.TabSwitchTextTranslation,
                TabSwitchStatistic.Tab.Write => TranslatorTabSwitchType.TabSwitchWrite,
                TabSwitchStatistic.Tab.DocumentTranslation => TranslatorTabSwitchType.TabSwitchDocumentTranslationUpsell,
                TabSwitchStatistic.Tab.Assistant => TranslatorTabSwitchType.TabSwitchAssistantUpsell,
                TabSwitchStatistic.Tab.ImageTranslation => TranslatorTabSwitchType.TabSwitchImageTranslation,
                _ => TranslatorTabSwitchType.TabSwitchUndefined
            },
        };

        // This switch must stay in step with the one above. A tab added to one but not the other
        // would send a defined switch type with PageUndefined, or the reverse.
        statisticToSend.PageId = statisticToMap.SwitchedTab switch
        {
            TabSwitchStatistic.Tab.TextTranslation => PageID.PageTranslator,
            TabSwitchStatistic.Tab.Write => PageID.PageWrite,
            TabSwitchStatistic.Tab.DocumentTranslation => PageID.PageDocumentTranslationUpsell,
            TabSwitchStatistic.Tab.ImageTranslation => PageID.PageImageTranslation,
            TabSwitchStatistic.Tab.Assistant => PageID.PageAssistantUpsell,
            _ => PageID.PageUndefined,
        };
    }
}
