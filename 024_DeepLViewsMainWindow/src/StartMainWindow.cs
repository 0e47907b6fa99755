using System.Windows;
using DeepL.Models.ABExperimentation;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.MainWindow;
using DeepL.ViewModels.Ocr;
using DeepL.ViewModels.Translator.Browser;

namespace DeepL.Views.MainWindow;

/// <summary>
/// Creates the main window and shows it at start: a minimized start (at login) hides it; otherwise the
/// saved state (minimized before maximized) or a maximized start gives its state. Statistics are off
/// while it is shown, so showing it at start is not counted as an opening.
/// </summary>
internal sealed class StartMainWindow : IStartMainWindow, IContainerInstance
{
    private readonly Lazy<MainWindow> mainWindow;
    private readonly Lazy<IMainWindowViewModel> mainWindowViewModel;
    private readonly Lazy<IMainWindowStateViewModel> mainWindowStateViewModel;
    private readonly ILogger logger;
    private readonly Lazy<TranslatorShortcutObserver> translatorShortcutObserver;
    private readonly Lazy<IScreenCaptureListener> screenCaptureListener;
    private readonly Lazy<MainWindowTabSwitchObserver> tabSwitchObserver;
    private readonly Lazy<LoginObserver> loginObserver;
    private readonly Lazy<LogoutBrowserReloadWorkaround> logoutBrowserReloadWorkaround;
    private readonly Lazy<IAbWebExperimentsUpdater> abWebExperimentsUpdater;

    public StartMainWindow(Lazy<MainWindow> mainWindow, Lazy<IMainWindowViewModel> mainWindowViewModel, Lazy<IMainWindowStateViewModel> mainWindowStateViewModel, ILogger logger,
        Lazy<TranslatorShortcutObserver> translatorShortcutObserver, Lazy<IScreenCaptureListener> screenCaptureListener,
        Lazy<MainWindowTabSwitchObserver> tabSwitchObserver, Lazy<LoginObserver> loginObserver,
        Lazy<LogoutBrowserReloadWorkaround> logoutBrowserReloadWorkaround, Lazy<IAbWebExperimentsUpdater> abWebExperimentsUpdater)
    {
        this.loginObserver = loginObserver;
        this.logoutBrowserReloadWorkaround = logoutBrowserReloadWorkaround;
        this.abWebExperimentsUpdater = abWebExperimentsUpdater;
        this.tabSwitchObserver = tabSwitchObserver;
        this.translatorShortcutObserver = translatorShortcutObserver;
        this.screenCaptureListener = screenCaptureListener;
        this.mainWindow = mainWindow;
        this.mainWindowViewModel = mainWindowViewModel;
        this.mainWindowStateViewModel = mainWindowStateViewModel;
        this.logger = logger;
    }

    public Window MainWindow => mainWindow.Value;

    /// <summary>
    /// No part of this version brings the onboarding views.
    /// </summary>
    public void ShowOnboarding() => logger.Info("No onboarding view in this build");

    /// <summary>
    /// The translator shortcut, the screen capture shortcut, the tab switches and the user changes (the
    /// translator page's session) are followed from here on; the A/B web experiments are sent to the page.
    /// </summary>
    public void Show(bool isMinimized, bool isMaximized)
    {
        _ = translatorShortcutObserver.Value;
        _ = screenCaptureListener.Value;
        _ = tabSwitchObserver.Value;
        _ = loginObserver.Value;
        _ = logoutBrowserReloadWorkaround.Value;
        _ = abWebExperimentsUpdater.Value;
        var window = mainWindow.Value;
        var state = mainWindowStateViewModel.Value;
        try
        {
            mainWindowViewModel.Value.CanPublishStatistics = false;
            window.Show();
            window.WindowState = isMinimized || state.WindowState == WindowStateViewModel.Minimized ? WindowState.Minimized
                               : isMaximized || state.WindowState == WindowStateViewModel.Maximized ? WindowState.Maximized
                               : WindowState.Normal;
            if (isMinimized)
            {
                window.Visibility = Visibility.Hidden;
            }
        }
        finally
        {
            mainWindowViewModel.Value.CanPublishStatistics = true;
        }
    }
}
