/*
 * Records which burger-menu entry the user opened by setting the matching event ID on the outgoing
 * statistic. Each of the twelve listed menu items has its own event, and no payload data is
 * attached.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class BurgerMenuStatisticMapper : IStatisticMapper<BurgerMenuStatistic>
{
    /// <inheritdoc />
    public void Apply(BurgerMenuStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        // Settings maps to the Windows-settings event. An item without a case here, such as a
        // newly added menu entry, is sent as Unset, so each new item needs its own line to be
        // reported distinctly.
        statisticToSend.EventId = statisticToMap.Item switch
        {
            BurgerMenuStatistic.BurgerMenuItem.AboutLegal => EventID.BurgerMenuOpenedAboutLegal,
            BurgerMenuStatistic.BurgerMenuItem.Account => EventID.BurgerMenuOpenedAccount,
            BurgerMenuStatistic.BurgerMenuItem.UpgradeMyPlan => EventID.BurgerMenuOpenedUpgradeMyPlan,
            BurgerMenuStatistic.BurgerMenuItem.OtherApps => EventID.BurgerMenuOpenedOtherApps,
            BurgerMenuStatistic.BurgerMenuItem.Support => EventID.BurgerMenuOpenedSupport,
            BurgerMenuStatistic.BurgerMenuItem.WhatsNew => EventID.BurgerMenuOpenedWhatsNew,
            BurgerMenuStatistic.BurgerMenuItem.Feedback => EventID.BurgerMenuOpenedFeedback,
            BurgerMenuStatistic.BurgerMenuItem.Settings => EventID.BurgerMenuOpenedWindowsSettings,
            BurgerMenuStatistic.BurgerMenuItem.KeyboardShortcuts => EventID.BurgerMenuOpenedKeyboardShurotcuts,
            BurgerMenuStatistic.BurgerMenuItem.Tutorial => EventID.BurgerMenuOpenedTutorial,
            BurgerMenuStatistic.BurgerMenuItem.ChangeFormality => EventID.BurgerMenuChangeFormalityOpened,
            BurgerMenuStatistic.BurgerMenuItem.PrivacyPolicy => EventID.BurgerMenuOpenedPrivacyPolicy,
            _ => EventID.Unset,
        };
    }
}
