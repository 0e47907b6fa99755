namespace DeepL.ViewModels.Clipboard;

public interface ITrackShortcutFactory
{
    /// <summary>
    /// Starts tracking a single key system-wide (a Windows virtual-key code); disposing the result
    /// stops it.
    /// </summary>
    ITrackShortcut CreateSingleKeyTrackShortcut(int virtualKey);
}
