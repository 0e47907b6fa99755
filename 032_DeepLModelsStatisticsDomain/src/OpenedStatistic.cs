/*
 * Records how the app was opened. Unlike most statistics here, its properties have public setters
 * and no constructor sets them.
 */
namespace DeepL.Models.Statistics.Domain;

public sealed class OpenedStatistic : Statistic
{
    /// <summary>
    /// Defaults to Shortcut (0) if never assigned.
    /// </summary>
    public OpenMode Mode { get; set; }
    public string? Process { get; set; }
    public TimeSpan ShortcutTime { get; set; }
}

public enum OpenMode
{
    Shortcut,
    TrayIcon,
    Document,
    EmptyShortcut,
    QuickTranslate,
    TooLongForQuickTranslate,
    Assistant,
    Normal,
    Startup,
    UpdateAvailableRestartButton,
    ProcessUpdateRestart,
    OpenAfterUpdate,
    ProcessTranslateAccess,
    MiniDeepLTranslationSent,
    Hotkey,
    MiniShortcut,
    ShortcutWithNotificationForBiggerSubscription,
}
