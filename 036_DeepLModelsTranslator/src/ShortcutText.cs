using DeepL.ViewModels.Clipboard;

namespace DeepL.Models.Translator
{
    /// <summary>
    /// Abstract base class representing a snapshot of a text to be translated as well as the process/window currently active when
    /// the shortcut was triggered.
    /// </summary>
    public abstract class ShortcutText
    {
        /// <summary>
        /// No argument is checked, so text may be null; writers test for null or empty before use.
        /// </summary>
        protected ShortcutText(int sourceProcessId, nint activeWindowHandle, string text)
        {
            Text = text;
            SourceProcessId = sourceProcessId;
            // The window handle is kept so the translation can later be pasted back into the same
            // window.
            ActiveWindowHandle = activeWindowHandle;
            ClipboardContent = new ClipboardContent(text, string.IsNullOrEmpty(text) ? 0 : ClipboardContentType.Text);
        }

        /// <summary>
        /// Gets the handle of the active window when the translation was requested.
        /// </summary>
        public nint ActiveWindowHandle { get; }

        /// <summary>
        /// Gets the Id of the process that is the source of the text to be translated - usually the same as the process of target application.
        /// </summary>
        public int SourceProcessId { get; }

        /// <summary>
        /// Gets the text to be translated.
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// Gets what the clipboard held; by default the text alone, none when it is empty.
        /// </summary>
        public ClipboardContent ClipboardContent { get; init; }
    }
}
