using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.MainWindow.Display;

namespace DeepL.ViewModels.Translator
{
    /// <summary>
    /// The translator tab as the quick translate popup and the translator shortcut reach it: through
    /// the main window and the page's bridge.
    /// </summary>
    internal class TextTranslatorViewModel : ITextTranslatorViewModel
    {
        private readonly ITranslatorBridge translatorBridge;
        private readonly IDisplayMainWindow displayMainWindow;
        private readonly ILogger logger;

        public TextTranslatorViewModel(ITranslatorBridge translatorBridge, IDisplayMainWindow displayMainWindow, ILogger logger)
        {
            this.translatorBridge = translatorBridge;
            this.displayMainWindow = displayMainWindow;
            this.logger = logger;
        }

        public void FocusOnSourceText()
        {
            translatorBridge.SetFocusToSourceTextFieldAsync()
                .HandleException(e => logger.Warning("Could not focus the source text: {Exception}", e));
        }

        /// <summary>
        /// With no text to translate, the translator is shown ready for typing.
        /// </summary>
        public void SignalShortcutCalledWithEmptyText()
        {
            displayMainWindow.DisplayWindow(MainWindowPage.Translator);
            FocusOnSourceText();
        }
    }
}
