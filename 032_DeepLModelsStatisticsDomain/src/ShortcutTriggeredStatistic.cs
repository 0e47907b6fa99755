/*
 * Immutable record of a triggered shortcut: what it was used for, the source app name, and whether
 * it was blocked or was the default shortcut.
 */
namespace DeepL.Models.Statistics.Domain;

public class ShortcutTriggeredStatistic : Statistic
{
    /// <summary>
    /// ScreenCapture is 0, the default; Translator equals SelectionTranslate (3).
    /// </summary>
    public enum Usage
    {
        ScreenCapture,
        Translate,
        Write,
        SelectionTranslate,
        ScreenTranslate,
        InputTranslate,
        ClipboardTranslateOnOff,
        Translator = SelectionTranslate,
    }

    public ShortcutTriggeredStatistic(Usage usedFrom, string sourceAppName, bool isBlocked, bool isDefaultShortcut)
    {
        this.UsedFrom = usedFrom;
        this.SourceAppName = sourceAppName;
        this.IsBlocked = isBlocked;
        this.IsDefaultShortcut = isDefaultShortcut;
    }

    public Usage UsedFrom { get; }
    public string SourceAppName { get; }
    public bool IsBlocked { get; }
    public bool IsDefaultShortcut { get; }
}
