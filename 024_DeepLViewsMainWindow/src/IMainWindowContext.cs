using DeepL.ViewModels.MainWindow;

namespace DeepL.Views.MainWindow;

/// <summary>
/// What the main window binds to and calls: its view models and the behaviour that closes it.
/// </summary>
public interface IMainWindowContext
{
    IMainWindowViewModel MainWindowViewModel { get; }

    IMainWindowStateViewModel MainWindowStateViewModel { get; }

    IMainWindowHiddenMenuViewModel MainWindowHiddenMenuViewModel { get; }

    IMainWindowTitleViewModel MainWindowTitleViewModel { get; }

    ICloseApplicationBehaviour CloseApplicationBehaviour { get; }
}
