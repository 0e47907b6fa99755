/*
 * Maps a local-notification statistic to a displayed or clicked event, and any other kind becomes
 * EventIdUnknown. The notification topic is attached as its identifier.
 */
namespace DeepL.Rpc.Statistics.Mappers;

using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

internal class LocalNotificationStatisticMapper : IStatisticMapper<LocalNotificationStatistic>
{
    public void Apply(LocalNotificationStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = statisticToMap.Kind switch
        {
            LocalNotificationStatisticKind.Displayed => EventID.WindowsTranslationLocalNotificationDisplayed,
            LocalNotificationStatisticKind.Clicked => EventID.WindowsTranslationLocalNotificationClicked,
            _ => EventID.EventIdUnknown,
        };
        // The topic is sent even when the kind is unknown, so every event keeps its identifier.
        statisticToSend.NotificationData = new NotificationData
        {
            NotificationIdentifier = statisticToMap.Topic
        };
    }
}
