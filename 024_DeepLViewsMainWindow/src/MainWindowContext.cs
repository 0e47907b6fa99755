/*
 * Collects the main window's view models and its close behaviour behind IMainWindowContext, for
 * the window to bind to. The dependency container fills every value through the constructor, and
 * none of them changes afterwards.
 */
using DeepL.ViewModels.MainWindow;
using DeepL.ViewModels.Ocr;

namespace DeepL.Views.MainWindow;

/// <summary>
/// The main window's data context. The PDF text detection is created with it and not exposed.
/// </summary>
internal sealed class MainWindowContext : IMainWindowContext
{
    /// <summary>
    /// The PDF text detection argument is never stored or read. Its only effect is that resolving
    /// this context also resolves that view model.
    /// </summary>
    public MainWindowContext(
        IMainWindowViewModel mainWindowViewModel,
        IMainWindowStateViewModel mainWindowStateViewModel,
        IMainWindowHiddenMenuViewModel mainWindowHiddenMenuViewModel,
        IMainWindowTitleViewModel mainWindowTitleViewModel,
        ICloseApplicationBehaviour closeApplicationBehaviour,
        IPdfTextDetectionViewModel pdfTextDetectionViewModel)
    {
        MainWindowViewModel = mainWindowViewModel;
        MainWindowStateViewModel = mainWindowStateViewModel;
        MainWindowHiddenMenuViewModel = mainWindowHiddenMenuViewModel;
        MainWindowTitleViewModel = mainWindowTitleViewModel;
        CloseApplicationBehaviour = closeApplicationBehaviour;
    }

    public IMainWindowViewModel MainWindowViewModel { get; }

    public IMainWindowStateViewModel MainWindowStateViewModel { get; }

    public IMainWindowHiddenMenuViewModel MainWindowHiddenMenuViewModel { get; }

    public IMainWindowTitleViewModel MainWindowTitleViewModel { get; }

    public ICloseApplicationBehaviour CloseApplicationBehaviour { get; }
}
