/*
 * Records a history action tagged with ViewOpenedKind.History, with an optional item count.
 */
namespace DeepL.Models.Statistics.Domain;

public class TranslationHistoryStatistic : ViewTrackingStatistic
{
    /// <summary>
    /// HistoryCleared (3) and Cleared (9) are separate values, as are ToggledOn and
    /// ToggledOnLocaley.
    /// </summary>
    public enum Action
    {
        ItemSaved,
        ItemUnsaved,
        ItemDeleted,
        HistoryCleared,
        OptInShown,
        ConsentGiven,
        ConsentDeclined,
        HistoryEnabled,
        HistoryDisabled,
        Cleared,
        AddToFavorites,
        UndoAddToFavorites,
        RetranslatedEntry,
        ToggledOn,
        ToggledOff,
        ToggledOnLocaley,
        ToggledOffLocaley,
        HistoryCleanupActivated,
    }

    /// <summary>
    /// historyItemsCount defaults to null, so leaving it out makes HistoryItemsCount null rather
    /// than zero.
    /// </summary>
    public TranslationHistoryStatistic(
        Action performedAction,
        int? historyItemsCount = null)
        : base(ViewOpenedKind.History)
    {
        this.PerformedAction = performedAction;
        this.HistoryItemsCount = historyItemsCount;
    }

    public Action PerformedAction { get; }
    public int? HistoryItemsCount { get; }
}
