/*
 * Immutable record of a settings action, such as toggling a shortcut or launch on startup, or
 * opening a settings page.
 */
namespace DeepL.Models.Statistics.Domain;

public class UserSettingsStatistic : Statistic
{
    /// <summary>
    /// Each toggle has On and Off members with separate values; ContextualPopupActivated is 0, the
    /// default.
    /// </summary>
    public enum Action
    {
        ContextualPopupActivated,
        ContextualPopupDeactivated,
        WriteShortcutActivated,
        WriteShortcutDeactivated,
        ShortcutActivated,
        ShortcutDeactivated,
        ScreenCaptureShortcutActivated,
        ScreenCaptureShortcutDeactivated,
        OpenSettings,
        CloseSettings,
        OpenSettingsGeneral,
        OpenSettingsAdvanced,
        OpenSettingsGeneralFromOffline,
        OpenSettingsAdvancedFromOffline,
        LaunchOnStartupOn,
        LaunchOnStartupOff,
    }

    public UserSettingsStatistic(Action userAction)
    {
        this.UserAction = userAction;
    }

    public Action UserAction { get; }
}
