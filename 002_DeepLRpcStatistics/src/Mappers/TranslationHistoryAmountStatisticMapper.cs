/*
 * Sends a TranslationHistoryAmount event carrying the history's total character count and entry
 * count, both cast to uint. Nothing else in the message is changed.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class TranslationHistoryAmountStatisticMapper : IStatisticMapper<TranslationHistoryAmountStatistic>
{
    public void Apply(TranslationHistoryAmountStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = EventID.TranslationHistoryAmount;
        statisticToSend.HistoryAmountData = new HistoryAmountData()
        {
            CharacterCount = (uint)statisticToMap.HistoryCharacterCount,
            EntryCount = (uint)statisticToMap.HistoryItemCount,
        };
    }
}
