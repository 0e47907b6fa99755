namespace DeepL.ViewModels.Translator
{
    /// <summary>
    /// The translator tab, as the quick translate popup and the translator shortcut reach it.
    /// </summary>
    public interface ITextTranslatorViewModel
    {
        void FocusOnSourceText();

        /// <summary>
        /// The translator shortcut was pressed without text; the main window is opened on the translator.
        /// </summary>
        void SignalShortcutCalledWithEmptyText();
    }
}
