/*
 * Records a chosen user badge menu item; unlike most view-tracked statistics here, the caller
 * supplies the view kind.
 */
namespace DeepL.Models.Statistics.Domain;

public class UserBadgeMenuStatistic : ViewTrackingStatistic
{
    public enum UserBadgeMenuItem
    {
        Account,
        Logout,
        FileCapture,
        AddPdf,
    }

    public UserBadgeMenuStatistic(UserBadgeMenuItem item, ViewOpenedKind viewOpenedKind)
        : base(viewOpenedKind)
    {
        this.Item = item;
    }

    public UserBadgeMenuItem Item { get; }
}
