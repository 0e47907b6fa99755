/*
 * Immutable record of a system notification event; the notification type is a free-form string
 * stored without checks.
 */
namespace DeepL.Models.Statistics.Domain;

public sealed class SystemNotificationStatistic : Statistic
{
    /// <summary>
    /// Inside this class Action names this enum and hides System.Action.
    /// </summary>
    public enum Action
    {
        NotificationSent,
        NotificationActivated,
        NotificationClicked,
        NotificationClosed,
    }

    public SystemNotificationStatistic(Action userAction, string notificationType)
    {
        this.UserAction = userAction;
        this.NotificationType = notificationType;
    }

    public Action UserAction { get; }
    public string NotificationType { get; }
}
