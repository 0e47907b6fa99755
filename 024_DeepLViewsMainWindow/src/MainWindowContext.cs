using DeepL.ViewModels.MainWindow;

namespace DeepL.Views.MainWindow;

/// <summary>
/// The main window's data context.
/// </summary>
internal sealed class MainWindowContext : IMainWindowContext
{
    public MainWindowContext(
        IMainWindowViewModel mainWindowViewModel,
        IMainWindowStateViewModel mainWindowStateViewModel,
        IMainWindowHiddenMenuViewModel mainWindowHiddenMenuViewModel,
        ICloseApplicationBehaviour closeApplicationBehaviour)
    {
        MainWindowViewModel = mainWindowViewModel;
        MainWindowStateViewModel = mainWindowStateViewModel;
        MainWindowHiddenMenuViewModel = mainWindowHiddenMenuViewModel;
        CloseApplicationBehaviour = closeApplicationBehaviour;
    }

    public IMainWindowViewModel MainWindowViewModel { get; }

    public IMainWindowStateViewModel MainWindowStateViewModel { get; }

    public IMainWindowHiddenMenuViewModel MainWindowHiddenMenuViewModel { get; }

    public ICloseApplicationBehaviour CloseApplicationBehaviour { get; }
}
