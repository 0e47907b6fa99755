/*
 * Immutable record of a sidebar action with the history and favorite item counts passed in, always
 * tagged with ViewOpenedKind.Translator.
 */
namespace DeepL.Models.Statistics.Domain;

public class SidebarStatistic : ViewTrackingStatistic
{
    public enum Action
    {
        SidebarOpened,
        SidebarClosed,
        SidebarHistoryOpened,
        SidebarFavoriesOpened,
        OpenedSettings,
        OpenedUserArea,
        OpenedHelp,
        OpenedSendFeedback,
    }

    /// <summary>
    /// Counts are stored as given, with no range check.
    /// </summary>
    public SidebarStatistic(SidebarStatistic.Action action, int historyItemCount, int favoriteItemCount)
        : base(ViewOpenedKind.Translator)
    {
        this.UserAction = action;
        this.HistoryItemCount = historyItemCount;
        this.FavoriteItemCount = favoriteItemCount;
    }

    public Action UserAction { get; }
    public int HistoryItemCount { get; }
    public int FavoriteItemCount { get; }
}
