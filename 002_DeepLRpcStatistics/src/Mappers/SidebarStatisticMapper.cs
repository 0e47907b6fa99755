/*
 * Maps a sidebar action to its event ID and attaches the favorite and history entry counts as
 * SidebarData.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal sealed class SidebarStatisticMapper : IStatisticMapper<SidebarStatistic>
{
    public void Apply(SidebarStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = statisticToMap.UserAction switch
        {
            SidebarStatistic.Action.OpenedSettings => EventID.SidebarActionOpenSettings,
            SidebarStatistic.Action.OpenedUserArea => EventID.SidebarActionOpenUserarea,
            SidebarStatistic.Action.OpenedHelp => EventID.SidebarActionOpenHelp,
            SidebarStatistic.Action.OpenedSendFeedback => EventID.SidebarActionSendFeedback,
            _ => EventID.None
        };
        // SidebarData is set for every action, including one that mapped to EventID.None; both
        // counts are cast from the domain values to uint.
        statisticToSend.SidebarData = new SidebarData
        {
            FavoritesEntryCount = (uint)statisticToMap.FavoriteItemCount,
            HistoryEntryCount = (uint)statisticToMap.HistoryItemCount
        };
    }
}
