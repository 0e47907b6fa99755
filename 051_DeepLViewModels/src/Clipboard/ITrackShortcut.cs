using System.Reactive;

namespace DeepL.ViewModels.Clipboard;

/// <summary>
/// A tracked shortcut; it is tracked until disposed.
/// </summary>
public interface ITrackShortcut : IDisposable
{
    /// <summary>
    /// Emits each time the shortcut is pressed.
    /// </summary>
    IObservable<Unit> ObserveShortcutTriggering { get; }
}
