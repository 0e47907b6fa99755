using DeepL.Models.Translator;

namespace DeepL.ViewModels.Clipboard;

/// <summary>
/// Listens for the translator shortcut (Ctrl+C pressed twice) system-wide.
/// </summary>
public interface ITranslatorShortcutListener
{
    /// <summary>
    /// Emits the text copied by the shortcut, with the window and process it was copied from.
    /// </summary>
    IObservable<ClipboardShortcutText> ObserveClipboardTexts { get; }
}
