using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

/// <summary>
/// The menu bar holds the burger menu's entries, so a click sends the burger menu's event for the same entry.
/// </summary>
internal class MenuBarClickStatisticMapper : IStatisticMapper<MenuBarClickStatistic>
{
    /// <inheritdoc />
    public void Apply(MenuBarClickStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        // Items without a burger menu counterpart, and any enum value added later, map to Unset
        // instead of throwing, so a new item sends no specific event until it is listed here.
        statisticToSend.EventId = statisticToMap.Item switch
        {
            MenuBarClickStatistic.MenuBarItem.About => EventID.BurgerMenuOpenedAboutLegal,
            MenuBarClickStatistic.MenuBarItem.AccountPage => EventID.BurgerMenuOpenedAccount,
            MenuBarClickStatistic.MenuBarItem.UpgradeMenuItem => EventID.BurgerMenuOpenedUpgradeMyPlan,
            MenuBarClickStatistic.MenuBarItem.SupportSite => EventID.BurgerMenuOpenedSupport,
            MenuBarClickStatistic.MenuBarItem.WhatsNew => EventID.BurgerMenuOpenedWhatsNew,
            MenuBarClickStatistic.MenuBarItem.Feedback => EventID.BurgerMenuOpenedFeedback,
            MenuBarClickStatistic.MenuBarItem.Settings => EventID.BurgerMenuOpenedWindowsSettings,
            MenuBarClickStatistic.MenuBarItem.PrivacyPoliySite => EventID.BurgerMenuOpenedPrivacyPolicy,
            _ => EventID.Unset,
        };
    }
}
