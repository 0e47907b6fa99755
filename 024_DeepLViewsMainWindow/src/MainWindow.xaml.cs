/*
 * Hosts the application's main window. The constructor puts the injected pages and controls into
 * their placeholders. It then wires reactive subscriptions that turn aggregator events, view-model
 * requests and window events into showing, hiding, minimizing, tab switches and statistics. Window
 * state and the selected tab are synced both ways with the state view model, and isRefreshingTabs
 * keeps the tab Checked handlers quiet while the view copies the model. Closing is always
 * cancelled; unless the application is shutting down, the window is minimized and hidden instead.
 * Every subscription lives in one CompositeDisposable, which Dispose ends together with the Win32
 * message hook added once the native handle exists.
 */
using System;
using System.ComponentModel;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using DeepL.Utilities.DI;
using DeepL.Utilities.Events;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Native;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.HiddenMenu;
using DeepL.ViewModels.HiddenMenu.Display;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.MainWindow;
using DeepL.ViewModels.MainWindow.Display;
using DeepL.ViewModels.Messages;
using DeepL.ViewModels.Settings;
using DeepL.Views.About;
using DeepL.Views.Helper;
using DeepL.Views.MainWindow.Overlay;
using DeepL.Views.Notifications;
using DeepL.Views.DocTrans;
using DeepL.Views.ImageTranslation;
using DeepL.Views.MainWindow.Titlebar;
using DeepL.Views.MainWindow.Voice;
using DeepL.Views.Translator;
using DeepL.Views.TranslationHistory;
using DeepL.Views.Write;
using DeepL.Views.Ui.Controls;
using ViewModelsSleepMode = DeepL.ViewModels.SleepMode;

namespace DeepL.Views.MainWindow;

public sealed partial class MainWindow : Window, IDisposable, IOverlayContainer, IContainerInstance
{
    /// <summary>
    /// Owns every subscription made in the constructor, so one Dispose call ends all of them.
    /// </summary>
    private readonly CompositeDisposable disposables = [];

    private readonly IEventPublisher events;
    private readonly IShutdown shutdown;
    private readonly AboutControl aboutControl;
    private readonly IMainWindowViewModel mainWindowViewModel;
    private readonly IMainWindowStateViewModel mainWindowStateViewModel;
    private readonly ILogger logger;
    private readonly INativeMethods nativeMethods;
    
    /// <summary>
    /// Makes Dispose run its work only once, so a second call neither removes the hook again nor
    /// disposes the subscriptions twice.
    /// </summary>
    private bool isDisposed;
    /// <summary>
    /// True only while RefreshTabButtons copies the model's tab into the buttons. The Checked
    /// handlers return early during that time, so syncing does not publish tab-switch statistics or
    /// navigate a second time.
    /// </summary>
    private bool isRefreshingTabs;
    /// <summary>
    /// Set by a programmatic show of a window that was not visible. ConsumeProgrammaticShow reads
    /// and clears it on the next change to visible, so start dialogs are skipped for that one show
    /// only.
    /// </summary>
    private bool isProgrammaticShowPending;
    /// <summary>
    /// The source and the hook delegate are kept so Dispose can remove the same delegate instance
    /// that was added.
    /// </summary>
    private HwndSource? hwndSource;
    private HwndSourceHook? hwndSourceHook;

    /// <summary>
    /// WindowInteropHelper.Handle is IntPtr.Zero until the native window has been created, so early
    /// callers get a zero handle.
    /// </summary>
    private IntPtr WindowHandle => new WindowInteropHelper(this).Handle;

    public MainWindow(
        IMainWindowContext context,
        WebView webView,
        WriteWebView writeWebView,
        DocTransWebView docTransWebView,
        AboutControl aboutControl,
        AccountBarControl accountBarControl,
        TranslationHistoryControl translationHistoryControl,
        NotificationPresenter notificationPresenter,
        IHaveMainScheduler haveMainScheduler,
        IEventAggregator events,
        IShutdown shutdown,
        IObserveMainWindowRequests observeMainWindowRequests,
        ISettings settings,
        ViewModelsSleepMode.ISleepModeViewModel sleepModeViewModel,
        ISettingsVersionChecker versionChecker,
        IRouteConfigurationErrorChecker routeConfigurationErrorChecker,
        INativeMethods nativeMethods,
        BurgerMenuControl burgerMenuControl,
        Func<IAutomationIdToolTipChecker> automationIdToolTipCheckerFactory,
        IHiddenMenuAvailable hiddenMenuAvailable,
        ImageTranslationControl imageTranslationControl,
        VoicePage voicePage,
        ILogger logger)
    {
        this.events = events;
        this.shutdown = shutdown;
        this.aboutControl = aboutControl;
        this.mainWindowViewModel = context.MainWindowViewModel;
        this.mainWindowStateViewModel = context.MainWindowStateViewModel;
        this.logger = logger;
        this.nativeMethods = nativeMethods;

        // Must run first, so the named XAML elements used below exist.
        InitializeComponent();
        DataContext = context;
        // Runs before the placeholders and subscriptions are set up. It rewrites the persisted
        // left, top, width and height in the state view model with a rectangle clamped onto the
        // virtual screen.
        ClampRestoredGeometryOntoScreen(mainWindowStateViewModel);

        WebViewGridA.Children.Add(webView);
        BurgerMenuControl.Content = burgerMenuControl;
        AccountBarControl.Content = accountBarControl;
        notificationPresenter.MaxVisibleNotificationsCount = 5;
        NotificationPresenterPlaceholder.Content = notificationPresenter;
        TranslationHistoryPlaceholder.Content = translationHistoryControl;
        DocTransWebViewPlaceholder.Content = docTransWebView;
        WritePlaceholder.Content = writeWebView;
        ImageTranslationPlaceholder.Content = imageTranslationControl;
        VoicePagePlaceholder.Content = voicePage;
        
        // Completes after one emission because of Take(1). The voice-tab-shown statistic is
        // published the first time the voice button is visible while the window is not minimized.
        // Either the button turning visible or a window state change can trigger the check.
        Observable.Merge(
                Observable.FromEventPattern<DependencyPropertyChangedEventArgs>(VoiceTabButton, nameof(IsVisibleChanged))
                    .SelectUnit(),
                Observable.FromEventPattern(this, nameof (StateChanged))
                    .SelectUnit())
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Where(_ => VoiceTabButton.IsVisible && WindowState != WindowState.Minimized)
            .Take(1)
            .Subscribe(_ =>
            {
                mainWindowStateViewModel.PublishVoiceTabShownStatistic();
            })
            .DisposeLaterBy(disposables);
        
        // Only TranslateFile events that ask for the main window are handled. If the window is not
        // visible yet, the opening is counted as caused by a document, and then the window is
        // displayed without a page switch.
        events
            .Observe<TranslateFile>()
            .Where(e => e.ShowMainWindow)
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ =>
            {
                if (Visibility != Visibility.Visible)
                {
                    mainWindowViewModel.PublishOpenedByDocumentStatistic();
                }
                // TrayIcon makes DisplayWindow skip ShowMainWindowPage, so the current tab stays
                // selected.
                DisplayWindow(MainWindowPage.TrayIcon);
            })
            .DisposeLaterBy(disposables);

        events.Observe<ShowWindow>()
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ => DisplayWindow(MainWindowPage.TrayIcon))
            .DisposeLaterBy(disposables);
        
        observeMainWindowRequests.ObserveMainWindowPageSwitchRequest
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(ShowMainWindowPage)
            .DisposeLaterBy(disposables);
        
        observeMainWindowRequests.ObserveMinimizeMainWindowRequest
            .Subscribe(_ => MinimizeWindow())
            .DisposeLaterBy(disposables);
        
        observeMainWindowRequests.ObserveSendMainWindowToBackRequest
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ => nativeMethods.SendWindowToBack(WindowHandle))
            .DisposeLaterBy(disposables);
        
        observeMainWindowRequests.ObserveHideMainWindowRequest
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ =>
            {
                // Transitions are turned off through the native helper before hiding. The
                // IsVisibleChanged subscription below turns them back on when the window becomes
                // visible again.
                nativeMethods.SetWindowTransitionsDisabled(WindowHandle, disabled: true);   
                Visibility = Visibility.Hidden;
            })
            .DisposeLaterBy(disposables);
        
        observeMainWindowRequests.ObserveShowMainWindowRequest
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ =>
            {
                ShowWithoutCountingAsAViewOpening();
            })
            .DisposeLaterBy(disposables);
        
        observeMainWindowRequests.ObserveDisplayMainWindowRequest
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(DisplayWindow)
            .DisposeLaterBy(disposables);

        // Rx Throttle emits only after five seconds with no further mouse moves. Moving the mouse
        // for twenty seconds and then stopping signals activity once, five seconds after the last
        // move.
        Observable.FromEventPattern<MouseEventArgs>(this, nameof(MouseMove))
            .Throttle(TimeSpan.FromSeconds(5))
            .Subscribe(_ => mainWindowViewModel.SignalActivity())
            .DisposeLaterBy(disposables);
        
        Observable.FromEventPattern<KeyEventArgs>(this, nameof(KeyDown))
            .Where(e => e.EventArgs.Key == Key.F9)
            .Subscribe(_ => context.MainWindowHiddenMenuViewModel.OpenHiddenMenu())
            .DisposeLaterBy(disposables);
        
        // Re-enables window transitions each time the window becomes visible, undoing the hide
        // request handler.
        Observable.FromEventPattern<DependencyPropertyChangedEventArgs>(this, nameof(IsVisibleChanged))
            .Where(_ => Visibility == Visibility.Visible)
            .Subscribe(_ => nativeMethods.SetWindowTransitionsDisabled(WindowHandle, disabled: false))
            .DisposeLaterBy(disposables);
        
        // The flag is consumed in Select, before the boot check, so a show during boot still
        // clears it. Shows while booting are dropped. After a 100 ms delay on the main scheduler,
        // the window is shifted onto the virtual screen, and start dialogs open only for shows
        // that were not programmatic.
        Observable.FromEventPattern<DependencyPropertyChangedEventArgs>(this, nameof(IsVisibleChanged))
            .Where(_ => Visibility == Visibility.Visible)
            .Select(_ => ConsumeProgrammaticShow())
            .Where(_ => !mainWindowStateViewModel.IsBootingUp)
            .Delay(TimeSpan.FromMilliseconds(100))
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(wasProgrammaticShow =>
            {
                ScreenHelper.ShiftWindowOntoVirtualScreen(this);
                if (!wasProgrammaticShow)
                {
                    mainWindowViewModel.ShowStartDialogsIfNeeded();
                }
            })
            .DisposeLaterBy(disposables);

        // The version and route-configuration dialogs only run while the window is visible. Tab
        // buttons are resynced on every ContentRendered regardless of visibility.
        Observable.FromEventPattern(this, nameof(ContentRendered))
            .Subscribe(_ =>
            {
                if (Visibility == Visibility.Visible)
                {
                    versionChecker.CheckVersionAndShowDialog(settings.Version);
                    routeConfigurationErrorChecker.CheckRouteConfigurationsAndShowDialog();
                }
                RefreshTabButtons(mainWindowStateViewModel.SelectedTab);
            })
            .DisposeLaterBy(disposables);

        // Forces a layout pass on the main scheduler after waking from sleep mode.
        sleepModeViewModel.ObserveWakeUp
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ => UpdateLayout())
            .DisposeLaterBy(disposables);
        
        // Model-to-view direction for the selected tab; the view-to-model direction goes through
        // the tab Checked handlers.
        mainWindowStateViewModel.ObserveProperty(nameof(IMainWindowStateViewModel.SelectedTab))
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ => RefreshTabButtons(mainWindowStateViewModel.SelectedTab))
            .DisposeLaterBy(disposables);

        context.CloseApplicationBehaviour.ObserveWindowClose
            .Subscribe(_ => SystemCommands.CloseWindow(this))
            .DisposeLaterBy(disposables);

        mainWindowStateViewModel.ObserveWindowRestore
            .Subscribe(_ => SystemCommands.RestoreWindow(this))
            .DisposeLaterBy(disposables);

        // Applies the view-model window state once before subscribing, so the persisted state
        // takes effect even when the property never changes.
        OnWindowStateChangedFromViewModel();

        mainWindowStateViewModel.ObserveProperty(nameof(IMainWindowStateViewModel.WindowState))
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ => OnWindowStateChangedFromViewModel())
            .DisposeLaterBy(disposables);

        // View-to-model direction. Setting WindowState from the model raises StateChanged, which
        // writes the same value back to the model.
        Observable.FromEventPattern(this, nameof(StateChanged))
            .Subscribe(_ => OnWindowStateChangedFromView())
            .DisposeLaterBy(disposables);

        // The message hook can only be added once the native handle exists, so it is deferred to
        // SourceInitialized.
        SourceInitialized += OnSourceInitialized;

        // Calling the factory creates the checker; the returned instance is not kept.
        if (hiddenMenuAvailable.IsHiddenMenuAvailable)
        {
            // We want to show the tooltip control as soon as the hidden menu is available
            _ = automationIdToolTipCheckerFactory();
        }
    }
    
    /// <summary>
    /// Builds the restored rectangle from the saved values and clamps it onto the virtual screen,
    /// passing the minimum window size along. All four values are written back even when nothing
    /// moved.
    /// </summary>
    private static void ClampRestoredGeometryOntoScreen(IMainWindowStateViewModel state)
    {
        Rect restored = ScreenHelper.ClampOntoVirtualScreen(
            ScreenHelper.RestoredGeometry(state.Left, state.Top, state.Width, state.Height),
            new Size(state.MinWindowWidth, state.MinWindowHeight));
        state.Left = restored.X;
        state.Top = restored.Y;
        state.Width = restored.Width;
        state.Height = restored.Height;
    }

    /// <summary>
    /// Sets all six buttons so only the button for selectedTab is checked, and none is checked if
    /// the tab matches no button. Setting IsChecked to true raises Checked, which the handlers
    /// ignore while the flag is set. The finally block clears the flag even if a setter throws.
    /// </summary>
    private void RefreshTabButtons(MainWindowTab selectedTab)
    {
        isRefreshingTabs = true;
        try
        {
            TranslatorTabButton.IsChecked = selectedTab == MainWindowTab.Translation;
            ImageTranslatorTabButton.IsChecked = selectedTab == MainWindowTab.ImageTranslation;
            DocumentTranslatorTabButton.IsChecked = selectedTab == MainWindowTab.DocumentTranslation;
            WriteTabButton.IsChecked = selectedTab == MainWindowTab.Write;
            VoiceTabButton.IsChecked = selectedTab == MainWindowTab.Voice;            
            HistoryTabButton.IsChecked = selectedTab == MainWindowTab.TranslationHistory;
        }
        finally
        {
            isRefreshingTabs = false;
        }
    }

    /// <summary>
    /// Any WPF state other than Minimized or Maximized is stored as Normal.
    /// </summary>
    private void OnWindowStateChangedFromView()
    {
        mainWindowStateViewModel.WindowState = WindowState switch
        {
            System.Windows.WindowState.Minimized => WindowStateViewModel.Minimized,
            System.Windows.WindowState.Maximized => WindowStateViewModel.Maximized,
            _ => WindowStateViewModel.Normal
        };
    }

    /// <summary>
    /// Any view-model state other than Minimized or Maximized becomes Normal. The border is 8 on
    /// every side while maximized and 0 otherwise.
    /// </summary>
    private void OnWindowStateChangedFromViewModel()
    {
        WindowState = mainWindowStateViewModel.WindowState switch
        {
            WindowStateViewModel.Minimized => System.Windows.WindowState.Minimized,
            WindowStateViewModel.Maximized => System.Windows.WindowState.Maximized,
            _ => System.Windows.WindowState.Normal
        };
        
        MainWindowBorder.BorderThickness = new Thickness(WindowState == System.Windows.WindowState.Maximized ? 8 : 0);
    }

    /// <summary>
    /// Publishes separately for ActualWidth and ActualHeight, so a resize that changes both
    /// dimensions publishes WindowResized twice.
    /// </summary>
    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
        base.OnPropertyChanged(e);
        
        if (e.Property == ActualWidthProperty || e.Property == ActualHeightProperty)
        {
            events
                .Publish(new WindowResized(ActualWidth, ActualHeight));
        }
    }

    /// <summary>
    /// TrayIcon does nothing here. About is the only page shown as an overlay. Any other page
    /// closes the current overlay and then selects its tab.
    /// </summary>
    private void ShowMainWindowPage(MainWindowPage mainWindowPage)
    {
        if (mainWindowPage == MainWindowPage.TrayIcon)
        {
            return;
        }

        logger.Info($"User navigated to page {mainWindowPage}");

        IOverlay? overlay = mainWindowPage switch
        {
            MainWindowPage.About => aboutControl,
            _ => null
        };

        if (overlay is not null)
        {
            ShowOverlay(overlay, mainWindowPage);
            return;
        }

        HideOverlay();
        UpdateSelectedTab(mainWindowPage);
    }

    /// <summary>
    /// Pages without a tab, such as About or TrayIcon, reassign the current SelectedTab, leaving it
    /// unchanged.
    /// </summary>
    private void UpdateSelectedTab(MainWindowPage mainWindowPage)
    {
        mainWindowStateViewModel.SelectedTab = mainWindowPage switch
        {
            MainWindowPage.DocTrans => MainWindowTab.DocumentTranslation,
            MainWindowPage.Write => MainWindowTab.Write,
            MainWindowPage.ImageTransWeb => MainWindowTab.ImageTranslation,
            MainWindowPage.Translator => MainWindowTab.Translation,
            MainWindowPage.TranslationHistory => MainWindowTab.TranslationHistory,
            MainWindowPage.VoicePage => MainWindowTab.Voice,
            _ => mainWindowStateViewModel.SelectedTab
        };
    }

    /// <summary>
    /// The page is switched before the IsLoaded check, so a request that arrives before loading
    /// still updates the selected tab but does not show the window. A minimized window is restored
    /// to Normal, then activated. Forcing the window to the foreground is queued on the dispatcher,
    /// so it runs after this call returns.
    /// </summary>
    private void DisplayWindow(MainWindowPage mainWindowPage)
    {
        if (mainWindowPage != MainWindowPage.TrayIcon)
        {
            ShowMainWindowPage(mainWindowPage);
        }

        if (!IsLoaded)
        {
            return;
        }

        Show();
        if (WindowState == System.Windows.WindowState.Minimized || Visibility == Visibility.Hidden)
        {
            WindowState = System.Windows.WindowState.Normal;
        }
        Activate();

        Dispatcher.BeginInvoke(async () =>
        {
            await ForceForegroundAsync();
        });
    }

    /// <summary>
    /// Makes the window topmost for 50 ms to raise it above other windows, then clears Topmost. The
    /// finally block runs on both the normal and the failure path. The window takes focus only if
    /// neither WPF keyboard focus nor native focus is already inside it, so a focused hosted child
    /// keeps its focus.
    /// </summary>
    private async Task ForceForegroundAsync()
    {
        try
        {
            Topmost = true;

            await Task.Delay(TimeSpan.FromMilliseconds(50)); 

            return;
        }
        catch (Exception e)
        {
            logger.Warning("Could not force main window into foreground: {Exception}", e);
            
            return;
        }
        finally
        {
            Topmost = false;

            // Only focus the window if no child inside actually holds focus.
            if (!IsKeyboardFocusWithin && !HasNativeFocusInside())
            {
                Focus();
            }
        }
    }

    /// <summary>
    /// A zero focused handle means nothing has native focus, so the result is false. Otherwise the
    /// result is true when the focused handle is this window or one of its child windows.
    /// </summary>
    private bool HasNativeFocusInside()
    {
        IntPtr ownHandle = WindowHandle;
        IntPtr focusedHandle = nativeMethods.GetFocusedWindow();
        return focusedHandle != IntPtr.Zero
               && (focusedHandle == ownHandle || nativeMethods.IsChildWindow(ownHandle, focusedHandle));
    }

    /// <summary>
    /// The public overload's HideOverlay first resets SelectedOverlay to None. This overload then
    /// records About for the About page, and None for any other page.
    /// </summary>
    private void ShowOverlay(IOverlay overlay, MainWindowPage mainWindowPage)
    {
        ShowOverlay(overlay);
        mainWindowStateViewModel.SelectedOverlay = mainWindowPage == MainWindowPage.About ?
            MainWindowOverlay.About : MainWindowOverlay.None;
    }

    /// <summary>
    /// Hides the current overlay first, so its OnHide runs before the new overlay's OnShow. The
    /// tabs are hidden while an overlay is shown.
    /// </summary>
    public void ShowOverlay(IOverlay overlay)
    {
        HideOverlay();
        OverlayFrame.Content = overlay;
        TabsGrid.Visibility = Visibility.Hidden;
        overlay.OnShow(this);
        OverlayFrame.IsEnabled = true;
    }

    /// <summary>
    /// With no overlay shown, it still clears the frame, disables it, shows the tabs and resets
    /// SelectedOverlay.
    /// </summary>
    public void HideOverlay()
    {
        if (OverlayFrame.Content is IOverlay currentOverlay)
        {
            currentOverlay.OnHide(this);
        }

        OverlayFrame.Content = null;
        OverlayFrame.IsEnabled = false;
        TabsGrid.Visibility = Visibility.Visible;
        mainWindowStateViewModel.SelectedOverlay = MainWindowOverlay.None;
    }

    /// <summary>
    /// Removes the message hook before disposing the subscriptions. The hook is only removed if
    /// SourceInitialized has stored it.
    /// </summary>
    public void Dispose()
    {
        if (isDisposed) return;
        isDisposed = true;

        if (hwndSourceHook is not null)
        {
            hwndSource?.RemoveHook(hwndSourceHook);
        }

        disposables.Dispose();
    }
    
    /// <summary>
    /// Saves the window position before minimizing, then publishes the closed statistic, so
    /// minimizing is counted as closing.
    /// </summary>
    private void MinimizeWindow()
    {
        mainWindowStateViewModel.SaveWindowPosition();
        WindowState = System.Windows.WindowState.Minimized;
        mainWindowViewModel.PublishClosedStatistic();
    }
    
    /// <summary>
    /// The flag is set only when the window was hidden, because no change-to-visible event follows
    /// otherwise. A stale flag would then skip start dialogs on a later user show. Statistics are
    /// blocked while Visibility changes, and the finally block restores them.
    /// </summary>
    private void ShowWithoutCountingAsAViewOpening()
    {
        isProgrammaticShowPending = Visibility != Visibility.Visible;
        mainWindowStateViewModel.CanPublishStatistics = false;
        try
        {
            Visibility = Visibility.Visible;
        }
        finally
        {
            mainWindowStateViewModel.CanPublishStatistics = true;
        }
    }

    /// <summary>
    /// Reads and clears the flag, so each programmatic show skips start dialogs exactly once.
    /// </summary>
    private bool ConsumeProgrammaticShow()
    {
        var wasProgrammaticShow = isProgrammaticShowPending;
        isProgrammaticShowPending = false;
        return wasProgrammaticShow;
    }

    /// <summary>
    /// Goes through MinimizeWindow first, so hiding also saves the position and publishes the
    /// closed statistic.
    /// </summary>
    private void HideWindow()
    {
        MinimizeWindow();
        Visibility = Visibility.Hidden;
    }

    /// <summary>
    /// Cancel is set on every path, including shutdown. During shutdown the window is simply left
    /// as it is; otherwise it is minimized and hidden.
    /// </summary>
    protected override void OnClosing(CancelEventArgs e)
    {
        if (!shutdown.IsShuttingDownApplication)
        {
            HideWindow();
        }
        e.Cancel = true;

        base.OnClosing(e);
    }

    /// <summary>
    /// Each tab handler ignores Checked events raised by RefreshTabButtons, publishes the tab
    /// switch, then navigates. Navigating sets SelectedTab, whose subscription calls
    /// RefreshTabButtons to uncheck the other buttons.
    /// </summary>
    private void TranslatorTabButton_OnChecked(object sender, RoutedEventArgs e)
    {
        if (isRefreshingTabs) return;
        mainWindowStateViewModel.PublishTabSwitchAsStatistic(MainWindowTab.Translation);
        ShowMainWindowPage(MainWindowPage.Translator);
    }

    private void ImageTranslatorTabButton_OnChecked(object sender, RoutedEventArgs e)
    {
        if (isRefreshingTabs) return;
        mainWindowStateViewModel.PublishTabSwitchAsStatistic(MainWindowTab.ImageTranslation);
        ShowMainWindowPage(MainWindowPage.ImageTransWeb);
    }

    private void DocumentTranslatorTabButton_OnChecked(object sender, RoutedEventArgs e)
    {
        if (isRefreshingTabs) return;
        mainWindowStateViewModel.PublishTabSwitchAsStatistic(MainWindowTab.DocumentTranslation);
        ShowMainWindowPage(MainWindowPage.DocTrans);
    }

    private void WriteTabButton_OnChecked(object sender, RoutedEventArgs e)
    {
        if (isRefreshingTabs) return;
        mainWindowStateViewModel.PublishTabSwitchAsStatistic(MainWindowTab.Write);
        ShowMainWindowPage(MainWindowPage.Write);
    }

    private void VoiceTabButton_OnChecked(object sender, RoutedEventArgs e)
    {
        if (isRefreshingTabs) return;
        mainWindowStateViewModel.PublishTabSwitchAsStatistic(MainWindowTab.Voice);
        ShowMainWindowPage(MainWindowPage.VoicePage);
    }
    
    private void HistoryTabButton_OnChecked(object sender, RoutedEventArgs e)
    {
        if (isRefreshingTabs) return;
        mainWindowStateViewModel.PublishTabSwitchAsStatistic(MainWindowTab.TranslationHistory);
        ShowMainWindowPage(MainWindowPage.TranslationHistory);
    }
    
    /// <summary>
    /// Activated and Deactivated are mirrored into IsActive.
    /// </summary>
    private void MainWindow_OnActivated(object? sender, EventArgs e)
    {
        mainWindowStateViewModel.IsActive = true;
    }
    
    private void MainWindow_OnDeactivated(object? sender, EventArgs e)
    {
        mainWindowStateViewModel.IsActive = false;
    }

    /// <summary>
    /// GotFocus and LostFocus are routed events that bubble, so these handlers also run when focus
    /// moves between child elements.
    /// </summary>
    private void MainWindow_OnGotFocus(object sender, RoutedEventArgs e)
    {
        mainWindowStateViewModel.IsFocused = true;
    }
    
    private void MainWindow_OnLostFocus(object sender, RoutedEventArgs e)
    {
        mainWindowStateViewModel.IsFocused = false;
    }

    /// <summary>
    /// Stores the delegate in a field, so Dispose can remove the same instance from the same
    /// source.
    /// </summary>
    private void OnSourceInitialized(object? sender, EventArgs e)
    {
        // Guard against being called multiple times
        if (hwndSource is not null) return;
        
        hwndSourceHook = WndProc;
        hwndSource = (HwndSource)PresentationSource.FromVisual(this)!;
        hwndSource?.AddHook(hwndSourceHook);
    }

    /// <summary>
    /// The system uses the low four bits of WM_SYSCOMMAND's wParam, so they are masked off with
    /// 0xFFF0 before comparing with SC_MAXIMIZE. On a maximize command, the position is saved while
    /// the window still has its normal bounds. This hook itself never marks a message handled; only
    /// the chrome helper may. It always returns zero.
    /// </summary>
    private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
        const int SC_MAXIMIZE = 0xF030;
        const int WM_SYSCOMMAND = 0x0112;
        if (msg == WM_SYSCOMMAND && (wParam.ToInt32() & 0xFFF0) == SC_MAXIMIZE)
        {
            mainWindowStateViewModel.SaveWindowPosition();
        }

        // Workaround because Wpf should automatically show chrome-filled title bar
        // when hovering over it while it is not active, but it only does this when it is active
        WindowChromeHelper.CheckWmNChitTest(msg, lParam, ref handled);

        return IntPtr.Zero;
    }
}
