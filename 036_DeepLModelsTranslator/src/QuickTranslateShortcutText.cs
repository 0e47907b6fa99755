namespace DeepL.Models.Translator
{
    /// <summary>
    /// Represents a snapshot of a text to be translated originating from the quick translate popup.
    /// </summary>
    public class QuickTranslateShortcutText : ShortcutText
    {
        /// <summary>
        /// Adds nothing to the base class; the separate type only marks where the text came from.
        /// </summary>
        public QuickTranslateShortcutText(int sourceProcessId, nint activeWindowHandle, string text)
            : base(sourceProcessId, activeWindowHandle, text)
        {
        }
    }
}
