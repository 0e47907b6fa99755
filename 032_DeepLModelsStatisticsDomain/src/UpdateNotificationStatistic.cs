/*
 * Records an update notification action tagged with ViewOpenedKind.UpdateNotification; the enum is
 * named UserAction and the property holding it is named Action.
 */
namespace DeepL.Models.Statistics.Domain;

public class UpdateNotificationStatistic : ViewTrackingStatistic
{
    public enum UserAction
    {
        Confirm,
        Close,
        NotificationClosed,
        NotificationOpened,
        Update,
    }

    public UpdateNotificationStatistic(UserAction userAction)
        : base(ViewOpenedKind.UpdateNotification)
    {
        this.Action = userAction;
    }

    public UserAction Action { get; }
}
