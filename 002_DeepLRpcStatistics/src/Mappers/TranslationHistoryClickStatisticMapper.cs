/*
 * Sends a HistoryEntryClicked event whose HistoryEntryClickData holds the clicked entry's age, its
 * position, and its source and target character counts.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class TranslationHistoryClickStatisticMapper : IStatisticMapper<TranslationHistoryClickStatistic>
{
    public void Apply(TranslationHistoryClickStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = EventID.HistoryEntryClicked;
        // The lifetime is sent in whole seconds because the cast drops the fraction: an entry 90.7
        // seconds old is sent as 90.
        statisticToSend.HistoryEntryClickData = new HistoryEntryClickData
        {
            LifetimeOfEntry = (uint)statisticToMap.EntryLifetime.TotalSeconds,
            PositionOfEntry = (uint)statisticToMap.EntryPosition,
            CharacterCountOfEntrySource = (uint)statisticToMap.SourceTextCharacterCount,
            CharacterCountOfEntryTarget = (uint)statisticToMap.TargetTextCharacterCount,
        };
    }
}
