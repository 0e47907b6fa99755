/*
 * Turns a mini-window statistic into a WindowsStatistic event. The action chooses one of three
 * event ids, and a MiniDeepLWindowData payload records the close reason, page and open reason. In
 * every switch, unlisted values fall back to None.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;
using ActionType = DeepL.Models.Statistics.Domain.MiniDeepLWindowStatistic.Action;
using CloseReasonType = DeepL.Models.Statistics.Domain.MiniDeepLWindowStatistic.CloseType;
using EventIDType = DeepL.Pb.Analytics.Windows.EventID;
using OpenReasonType = DeepL.Models.Statistics.Domain.MiniDeepLWindowStatistic.OpenType;
using PageType = DeepL.Models.Statistics.Domain.MiniDeepLWindowStatistic.Page;

namespace DeepL.Rpc.Statistics.Mappers;

/// <summary>
/// Holds no state between calls.
/// </summary>
internal sealed class MiniDeepLWindowStatisticMapper : IStatisticMapper<MiniDeepLWindowStatistic>
{
    /// <summary>
    /// Writes into the supplied message. The payload is attached for every action, so an Open event
    /// still carries a CloseReason and a Close event still carries an OpenReason, each mapped from
    /// whatever the domain object holds.
    /// </summary>
    public void Apply(MiniDeepLWindowStatistic windowStatisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = windowStatisticToMap.UserAction switch
        {
            ActionType.Open => EventIDType.WdMiniDeepLOpenWindow,
            ActionType.Close => EventIDType.WdMiniDeepLCloseWindow,
            ActionType.SwitchPage => EventIDType.WdMiniDeepLSwitchPage,
            _ => EventIDType.None
        };

        // The two enums spell some members differently: ShortCut maps to Shortcut and
        // ShortcutBrowserExtension maps to ShortcutExtension. A rename on either side must be
        // mirrored in these arms, or the value silently maps to None.
        statisticToSend.MiniDeeplWindowData = new MiniDeepLWindowData
        {
            CloseReason = windowStatisticToMap.CloseReason switch
            {
                CloseReasonType.Close => MiniDeepLWindowCloseReason.Close,
                CloseReasonType.Minimize => MiniDeepLWindowCloseReason.Minimize,
                CloseReasonType.MainWindowClose => MiniDeepLWindowCloseReason.MainWindowClose,
                CloseReasonType.MainWindowSwitch => MiniDeepLWindowCloseReason.MainWindowSwitch,
                _ => MiniDeepLWindowCloseReason.None,
            },
            Page = windowStatisticToMap.MiniDeepLPage switch
            {
                PageType.QuickWrite => MiniDeepLWindowPage.QuickWrite,
                PageType.QuickTranslate => MiniDeepLWindowPage.QuickTranslate,
                _ => MiniDeepLWindowPage.None
            },
            OpenReason = windowStatisticToMap.OpenReason switch
            {
                OpenReasonType.ShortCut => MiniDeepLWindowOpenReason.Shortcut,
                OpenReasonType.MenuClick => MiniDeepLWindowOpenReason.MenuClick,
                OpenReasonType.ShortcutBrowserExtension => MiniDeepLWindowOpenReason.ShortcutExtension,
                _ => MiniDeepLWindowOpenReason.None
            }
        };
    }
}
