/*
 * Groups the main window, window-state and saved-translations view models into one object that the
 * main window can bind to through three read-only properties.
 */
using DeepL.ViewModels.MainWindow;
using DeepL.ViewModels.Ocr;
using DeepL.ViewModels.SavedTranslations;


namespace DeepL.Views.MainWindow
{
    public class MainWindowDataContext
    {
        public MainWindowDataContext(
            IMainWindowViewModel mainWindowViewModel,
            IMainWindowStateViewModel mainWindowStateViewModel,
            ISavedTranslationsViewModel savedTranslationsViewModel,
            IPdfTextDetectionViewModel pdfTextDetectionViewModel)
        {
            this.MainWindowViewModel = mainWindowViewModel;
            this.MainWindowStateViewModel = mainWindowStateViewModel;
            this.SavedTranslationsViewModel = savedTranslationsViewModel;
        }

        /// <summary>
        /// These are get-only properties set once in the constructor, so the bound view models
        /// cannot be replaced afterwards.
        /// </summary>
        public IMainWindowViewModel MainWindowViewModel { get; }
        public IMainWindowStateViewModel MainWindowStateViewModel { get; }
        public ISavedTranslationsViewModel SavedTranslationsViewModel { get; }
    }
}
