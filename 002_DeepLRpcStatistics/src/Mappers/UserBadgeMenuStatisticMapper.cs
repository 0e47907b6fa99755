/*
 * Maps the chosen user badge menu item, file capture or add PDF, to its event ID. Any other item
 * gives EventID.None, and no payload is attached.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class UserBadgeMenuStatisticMapper : IStatisticMapper<UserBadgeMenuStatistic>
{
    public void Apply(UserBadgeMenuStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = statisticToMap.Item switch
        {
            UserBadgeMenuStatistic.UserBadgeMenuItem.FileCapture => EventID.UserBadgeMenuFileCapture,
            UserBadgeMenuStatistic.UserBadgeMenuItem.AddPdf => EventID.UserBadgeMenuAddPdf,
            _ => EventID.None,
        };
    }
}
