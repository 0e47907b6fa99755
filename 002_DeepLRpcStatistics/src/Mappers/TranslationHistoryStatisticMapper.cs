/*
 * Maps a translation history action to its event ID, copies a global history on/off toggle into
 * the message's settings info, and attaches the entry count when the statistic has one. It edits
 * the ClientInfos already on the outgoing message, so those settings only change if they were
 * filled in before Apply runs.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class TranslationHistoryStatisticMapper : IStatisticMapper<TranslationHistoryStatistic>
{
    public void Apply(TranslationHistoryStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = statisticToMap.PerformedAction switch
        {
            TranslationHistoryStatistic.Action.Cleared => EventID.HistoryCleared,
            TranslationHistoryStatistic.Action.AddToFavorites => EventID.HistoryAddToFavorites,
            TranslationHistoryStatistic.Action.UndoAddToFavorites => EventID.HistoryUndoAddToFavorites,
            TranslationHistoryStatistic.Action.RetranslatedEntry => EventID.HistoryRetranslatedEntry,
            TranslationHistoryStatistic.Action.ToggledOn => EventID.HistoryToggledOn,
            TranslationHistoryStatistic.Action.ToggledOff => EventID.HistoryToggledOff,
            TranslationHistoryStatistic.Action.ToggledOnLocaley => EventID.HistoryToggledOnLocally,
            TranslationHistoryStatistic.Action.ToggledOffLocaley => EventID.HistoryToggledOffLocally,
            TranslationHistoryStatistic.Action.HistoryCleanupActivated => EventID.HistoryCleanupActivated,
            _ => EventID.None,
        };

		// Only the two global toggles update TranslationHistoryActivation; the local toggles and
		// all other actions leave it as it was. Nothing is written when SettingsInfos is null.
		if (statisticToMap.PerformedAction
				is TranslationHistoryStatistic.Action.ToggledOn
				or TranslationHistoryStatistic.Action.ToggledOff
				&& statisticToSend.ClientInfos.SettingsInfos != null)
        {
            statisticToSend.ClientInfos.SettingsInfos.TranslationHistoryActivation = statisticToMap.PerformedAction == TranslationHistoryStatistic.Action.ToggledOn
                ? TranslationHistoryActivation.On
                : TranslationHistoryActivation.Off;
        }
        // HistoryItemsCount is optional. When it is null, no TranslationHistoryData is created, so
        // the message carries no entry count at all rather than zero.
        if (statisticToMap.HistoryItemsCount is { } entryCount)
        {
            statisticToSend.TranslationHistoryData = new TranslationHistoryData { HistoryEntryCount = (uint)entryCount };
        }
    }
}
