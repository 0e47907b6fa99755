/*
 * User settings sent with each statistic: shortcut choices and their key texts, proxy, screen
 * capture, translation history consent, assistant, quick access mode, and the extension state for
 * Chrome, Edge and Firefox.
 */
using DeepL.Models.TranslationHistory;

namespace DeepL.Models.Statistics;

public sealed class SettingsInformation
{
    public bool UseDefaultShortcut { get; set; }

    public bool ShortcutDeactivated { get; set; }

    public bool UseProxy { get; set; }

    public bool UseCaptureScreen { get; set; }

    public TranslationHistoryUserConsentState TranslationHistoryActivation { get; set; }

    public bool UseAssistant { get; set; }

    public QuickAccessStatisticMode QuickAccessStatisticMode { get; set; }

    /// <summary>
    /// Shortcut texts start empty, not null.
    /// </summary>
    public string TranslateTextShortcutValue { get; set; } = string.Empty;

    public string RewriteTextShortcutValue { get; set; } = string.Empty;

    public string ScreenCaptureShortcutValue { get; set; } = string.Empty;

    public BrowserExtensionStatisticState ChromeExtensionState { get; set; }

    public BrowserExtensionStatisticState EdgeExtensionState { get; set; }

    public BrowserExtensionStatisticState FirefoxExtensionState { get; set; }
}
