using System;
using DeepL.Models.Statistics;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// This statistic is raised/set when the MiniDeepL Window is opened/closed, etc.
/// </summary>
public class MiniDeepLWindowStatistic : Statistic
{
    #region Values and Properties

    /// <summary>
    /// What was the user action for this statistic?
    /// </summary>
    public Action UserAction { get; }

    /// <summary>
    /// How did the user close the window?
    /// </summary>
    public CloseType CloseReason { get; init; }

    /// <summary>
    /// How did the user open the window?
    /// </summary>
    public OpenType OpenReason { get; init; }

    /// <summary>
    /// Represents the internal routing state of the MiniDeepL window, indicating the currently active page.
    /// </summary>
    public Page MiniDeepLPage { get; init; }

    #endregion

    #region Constructor

    /// <summary>
    /// The close reason, open reason and page are set by initializer and default to Unspecified.
    /// </summary>
    public MiniDeepLWindowStatistic(Action userAction)
    {
        UserAction = userAction;
    }

    #endregion
    #region Statistic Enumerations
    /// <summary>
    /// Open and close events use OpenReason and CloseReason; TabClicked uses MiniDeepLPage.
    /// </summary>
    public enum Action
    {
        MiniDeepLOpened,
        MiniDeepLClosed,
        TabClicked,
        Open,
        Close,
        SwitchPage,
    }

    public enum CloseType
    {
        Unspecified,
        WindowLostFocus,
        UserPressedCloseShortcut,
        UserPressedXButton,
        SettingsOpened,
        Close,
        Minimize,
        MainWindowClose,
        MainWindowSwitch,
    }

    public enum OpenType
    {
        Unspecified,
        ViaShortcut,
        ViaAssistant,
        ViaOnboarding,
        ShortCut,
        MenuClick,
        ShortcutBrowserExtension,
    }

    /// <summary>
    /// Unspecified is the default; the other two values are the window's two pages.
    /// </summary>
    public enum Page
    {
        Unspecified,
        QuickTranslate,
        QuickWrite
    }

    #endregion
}
