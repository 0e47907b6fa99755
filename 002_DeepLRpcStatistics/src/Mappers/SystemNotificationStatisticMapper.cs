/*
 * Maps a click on or close of a Windows system notification to its event ID, and passes the
 * notification type through as the identifier in WindowsNotificationData.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

public class SystemNotificationStatisticMapper : IStatisticMapper<SystemNotificationStatistic>
{
	public void Apply(SystemNotificationStatistic statisticToMap, WindowsStatistic statisticToSend)
	{
		statisticToSend.EventId = statisticToMap.UserAction switch
		{
			SystemNotificationStatistic.Action.NotificationClicked => EventID.WindowsNotificationClicked,
			SystemNotificationStatistic.Action.NotificationClosed => EventID.WindowsNotificationClosed,
            _ => EventID.None
        };
        // The identifier is copied for every action, including unmatched ones sent as
        // EventID.None.
        statisticToSend.WindowsNotificationData = new WindowsNotificationData
        {
            WindowsNotificationIdentifier = statisticToMap.NotificationType
        };
	}
}
