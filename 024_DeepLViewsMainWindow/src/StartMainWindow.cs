using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using DeepL.Utilities.DI;
using DeepL.Utilities.Events;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Messages;

namespace DeepL.Views.MainWindow;

/// <summary>
/// Shows the main window at start (minimized and hidden, maximized or normal) and again whenever the
/// app is asked to show it (ShowWindow: a second start, the tray icon). 024's MainWindow is not in the
/// build yet (README), so the window is the plainest placeholder.
/// </summary>
internal sealed class StartMainWindow : IStartMainWindow, IContainerInstance
{
    private readonly ILogger logger;

    public StartMainWindow(IEventObserver events, IHaveMainScheduler haveMainScheduler, ILogger logger, CompositeDisposable compositeDisposable)
    {
        this.logger = logger;
        MainWindow = new Window { Title = "DeepL", Width = 800, Height = 600 };
        events.Observe<ShowWindow>()
              .ObserveOn(haveMainScheduler.MainScheduler)
              .Subscribe(_ => ShowWindow())
              .DisposeLaterBy(compositeDisposable);
    }

    public Window MainWindow { get; }

    public void ShowOnboarding() => logger.Info("No onboarding view in this build");

    public void Show(bool isMinimized, bool isMaximized)
    {
        MainWindow.Show();
        MainWindow.WindowState = isMinimized ? WindowState.Minimized : isMaximized ? WindowState.Maximized : WindowState.Normal;
        if (isMinimized)
        {
            // A minimized start (at login) keeps the window off the taskbar.
            MainWindow.Visibility = Visibility.Hidden;
        }
    }

    private void ShowWindow()
    {
        MainWindow.Show();
        if (MainWindow.WindowState == WindowState.Minimized)
        {
            MainWindow.WindowState = WindowState.Normal;
        }

        MainWindow.Activate();
    }
}
