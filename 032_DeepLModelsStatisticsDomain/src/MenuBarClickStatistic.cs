namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// Contains the statistic of a click on an item of the main window's menu bar.
/// </summary>
public sealed class MenuBarClickStatistic : ViewTrackingStatistic
{
    public MenuBarItem Item { get; }

    public MenuBarClickStatistic(MenuBarItem item, ViewOpenedKind viewOpenedKind) : base(viewOpenedKind)
    {
        Item = item;
    }

    public enum MenuBarItem
    {
        Close,
        About,
        Feedback,
        SupportSite,
        PrivacyPoliySite,
        Settings,
        SavedTranslations,
        UpgradeToProSite,
        ShowDeepLProPage,
        AccountPage,
        Logout,
        Hamburger,
        User,
        WhatsNew,
        UpgradeMenuItem,
    }
}
