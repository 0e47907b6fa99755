/*
 * Sets the event ID for an update notification being opened or closed. Any other action gives
 * EventID.None, and no further data is attached to the message.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class UpdateNotificationStatisticMapper : IStatisticMapper<UpdateNotificationStatistic>
{
    public void Apply(UpdateNotificationStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = statisticToMap.Action switch
        {
            UpdateNotificationStatistic.UserAction.NotificationClosed => EventID.UpdateNotificationClosed,
            UpdateNotificationStatistic.UserAction.NotificationOpened => EventID.UpdateNotificationOpened,
            _ => EventID.None,
        };
    }
}
