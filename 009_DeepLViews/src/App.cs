/*
 * Hosts the WPF application object. The constructor wires process-wide exception handlers, exit
 * and session hooks and Window class handlers before loading the XAML. OnStartup then either stops
 * early or runs InitializeProgram, a fixed sequence of startup steps. Steps that may fail on a
 * damaged installation go through RunStartupStepOrOfferRepair, which shuts the app down when its
 * guard intercepts the step. The dispatcher handler tries a chain of narrow recoveries, three of
 * them capped by RecoveryGate fields, and passes anything left to HandleUnhandledException, which
 * reports only the first exception. The IsShuttingDownApplication flag and the "running.txt"
 * marker file record whether the app is still live.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Threading;
using DeepL.ViewModels.App;
using DeepL.ViewModels.Assistant;
using DeepL.Utilities.DI;
using DeepL.Utilities.Ipc;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.Installer;
using DeepL.Views.Installer;
using DeepL.ViewModels.Messages;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Program;
using DeepL.Utilities.UiTest;
using DeepL.Utilities.Native;
using DeepL.Utilities.Integrity;
using DeepL.Utilities.Events;
using DeepL.ViewModels.Statistics;
using DeepL.Views.Browser.Initialization;
using DeepL.Views.Helper;
using DeepL.Views.MainWindow;
using DeepL.Views.Ui.Themes;
using DeepL.ViewModels.TrayIcon;
using DeepL.Utilities.BrExt;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.Views;

public partial class App : Application, IApp, IShutdown, IRestart, IAppResourcesProvider, IContainerInstance
{
    /// <summary>
    /// Receives activity signals from the Window class handlers, publishes the start statistic and
    /// flushes buffered statistics on shutdown.
    /// </summary>
    private readonly IAppViewModel                                appViewModel;
    private readonly IProgram                                     program;
    private readonly IProgramArguments                            programArguments;
    private readonly ICurrentTextsViewModel                       currentTextsViewModel;
    private readonly IDisposeOnAppExit disposeOnAppExit;
    /// <summary>
    /// Set only when the constructor's setup block throws. OnStartup then reports it through
    /// HandleCriticalError instead of running the startup sequence.
    /// </summary>
    private readonly Exception?                                   criticalException;
    /// <summary>
    /// Latched to true by the first HandleUnhandledException call and never reset. Later exceptions
    /// are therefore not logged or shown again, and OnStartup returns before starting the program.
    /// </summary>
    private          bool                                         hasUnhandledException;
    private readonly IAppInfoViewModel                            appInfo;
    /// <summary>
    /// Built only inside InitializeBrowserOrOfferRepair, so a failure while constructing or
    /// initializing it happens under the damaged-installation guard.
    /// </summary>
    private readonly Lazy<CefInitializer>                         browserInitializer;
    private readonly Lazy                                         <IStartMainWindow> startMainWindow;
    private readonly IEventAggregator                             events;
    /// <summary>
    /// Lazy. Cleanup checks IsValueCreated so that exiting never constructs the installer just to
    /// wait for an update. The SessionEnding handler does read Value, which creates it.
    /// </summary>
    private readonly Lazy<IInstaller>                            installer;
    /// <summary>
    /// Every log call goes through Value, so the logger is built by the first message, the
    /// constructor's start line.
    /// </summary>
    private readonly Lazy<ILogger>                                logger;
    private readonly Lazy<IDamagedStoreDiagnosis>                 storeDiagnosis;
    private readonly                 INativeMethods               nativeMethods;
    private readonly                 IExeStartFromUserDetector    exeStartFromUserDetector;
    private readonly                 IUiTestManager               uiTestManager;
    private readonly                 IIpcListener                 ipcListener;
    private readonly Lazy<IAssistantListener>                    assistantListener;
    private readonly Lazy<IDisplayTrayIcon>                      displayTrayIcon;
    private readonly INativeMessagingCommunication nativeMessagingCommunication;

    /// <summary>
    /// Limits passed to the three RecoveryGate fields below. Each pair is a maximum number of
    /// recoveries and a window length in milliseconds, and the gates are queried with
    /// Environment.TickCount64 readings.
    /// </summary>
    private const int  maxRenderOomRecoveriesPerWindow             = 5;
    private const long renderOomRecoveryWindowMs                   = 60_000L;
    private const int  maxFontFaceRecoveriesPerWindow              = 3;
    private const long fontFaceRecoveryWindowMs                    = 10_000L;
    private const int  maxSystemResourceRefreshRecoveriesPerWindow = 32;
    private const long systemResourceRefreshRecoveryWindowMs       = 10_000L;

    /// <summary>
    /// Returns the application-level merged dictionaries themselves. Callers that add or remove
    /// entries change what TryFindResource finds for the whole app.
    /// </summary>
    public Collection<ResourceDictionary> ResourceDictionaries => this.Resources.MergedDictionaries;

    /// <summary>
    /// Set by ShutdownApplication and by an intercepted startup step. InitializeProgram checks it
    /// after onboarding, so a shutdown requested there skips showing the tray and the main window.
    /// </summary>
    public bool IsShuttingDownApplication { get; private set; }

    /// <summary>
    /// Caps the WPF render-path OutOfMemoryException recovery so a permanent OOM loop
    /// fails loudly instead of being suppressed on every render pass.
    /// </summary>
    private readonly RecoveryGate renderOomRecoveryGate = new(
        maxRecoveries: maxRenderOomRecoveriesPerWindow,
        windowMilliseconds: renderOomRecoveryWindowMs);

    // Each swallowed face logs its own line, so this is per individual missing face.
    private readonly RecoveryGate fontFaceRecoveryGate = new(
        maxRecoveries: maxFontFaceRecoveriesPerWindow,
        windowMilliseconds: fontFaceRecoveryWindowMs);

    /// <summary>
    /// Allows far more recoveries per window than the other two gates. Once it refuses, a refresh
    /// failure falls through to the later checks and the generic handling.
    /// </summary>
    private readonly RecoveryGate systemResourceRefreshRecoveryGate = new(
        maxRecoveries: maxSystemResourceRefreshRecoveriesPerWindow,
        windowMilliseconds: systemResourceRefreshRecoveryWindowMs);

    /// <summary>
    /// Stores the dependencies, then registers handlers inside one try block. An exception there is
    /// kept in criticalException rather than thrown, so the application object is still built and
    /// OnStartup can report the failure. windowFlowDirectionUpdater is used only here and is not
    /// stored.
    /// </summary>
    public App(
        IIpcListener                                             ipcListener,
        IAppViewModel                                            appViewModel,
        IAppInfoViewModel                                        appInfo,
        IEventAggregator                                         events,
        IProgram                                                 program,
        IProgramArguments                                        programArguments,
        ICurrentTextsViewModel                                   currentTextsViewModel,
        Lazy<ILogger>                                            logger,
        Lazy<IDamagedStoreDiagnosis>                             storeDiagnosis,
        Lazy<CefInitializer>                                     browserInitializer,
        Lazy<IInstaller>                                         installer,
        Lazy<IStartMainWindow>                                   startMainWindow,
        INativeMethods                                           nativeMethods,
        IExeStartFromUserDetector                                exeStartFromUserDetector,
        IUiTestManager                                           uiTestManager,
        IDisposeOnAppExit                                        disposeOnAppExit,
        IWindowFlowDirectionUpdater                              windowFlowDirectionUpdater,
        Lazy<IAssistantListener>                                 assistantListener,
        Lazy<IDisplayTrayIcon>                                   displayTrayIcon,
        INativeMessagingCommunication                            nativeMessagingCommunication)
    {
        this.ipcListener                  = ipcListener;
        this.appInfo                      = appInfo;
        this.events                       = events;
        this.installer                    = installer;
        this.logger                       = logger;
        this.storeDiagnosis               = storeDiagnosis;
        this.browserInitializer           = browserInitializer;
        this.startMainWindow              = startMainWindow;
        this.appViewModel                 = appViewModel;
        this.program                      = program;
        this.programArguments             = programArguments;
        this.currentTextsViewModel        = currentTextsViewModel;
        this.disposeOnAppExit      = disposeOnAppExit;
        this.assistantListener            = assistantListener;
        this.displayTrayIcon              = displayTrayIcon;
        this.nativeMessagingCommunication = nativeMessagingCommunication;
        this.nativeMethods                = nativeMethods;
        this.exeStartFromUserDetector     = exeStartFromUserDetector;
        this.uiTestManager                = uiTestManager;


        try
        {
            this.logger.Value.Info("======== Application Starting ===============");
            // The branches are checked in order, and each one that applies marks the exception
            // handled and returns. A glass-frame failure is therefore never tested against the OOM
            // or font checks. Only exceptions that no branch claims reach
            // HandleUnhandledException, with e.Handled still false.
            this.DispatcherUnhandledException += (_, e) =>
                                                 {
                                                     // Another handler already marked the exception
                                                     // handled, so returning here avoids logging or
                                                     // recovering a second time.
                                                     if (e.Handled)
                                                         return;

                                                     if (UnhandledExceptionClassifier.IsDwmGlassFrameFailure(e.Exception))
                                                     {
                                                         // Composition disabled is the only glass-frame case
                                                         // that also switches the whole process to software
                                                         // rendering.
                                                         if (UnhandledExceptionClassifier.IsDwmCompositionDisabled(e.Exception))
                                                         {
                                                             this.logger.Value.Warning(
                                                                 "Suppressed DWM composition disabled exception: {Exception}",
                                                                 e.Exception);
                                                             try
                                                             {
                                                                 // ProcessRenderMode applies to the whole process.
                                                                 // Setting it can throw InvalidOperationException,
                                                                 // which is caught below so the glass-frame recovery
                                                                 // still goes on.
                                                                 System.Windows.Media.RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;
                                                                 this.logger.Value.Warning(
                                                                     "Switched to software rendering due to DWM composition disabled");
                                                             }
                                                             catch (InvalidOperationException setRenderModeEx)
                                                             {
                                                                 this.logger.Value.Warning(
                                                                     "Could not switch to software rendering: {Exception}",
                                                                     setRenderModeEx);
                                                             }
                                                         }
                                                         else
                                                         {
                                                             this.logger.Value.Warning(
                                                                 "Suppressed DWM glass-frame failure: {Exception}",
                                                                 e.Exception);
                                                         }
                                                         // Runs for both glass-frame variants, over every
                                                         // window open at this moment.
                                                         NeutraliseGlassFrames();
                                                         e.Handled = true;
                                                         return;
                                                     }

                                                     // All three conditions must hold. Because of
                                                     // short-circuiting, only render-path OOMs consume a
                                                     // slot of the gate. An OOM elsewhere, or one the
                                                     // gate refuses, falls through to the later checks.
                                                     if (UnhandledExceptionClassifier.IsOutOfMemory(e.Exception)
                                                         && UnhandledExceptionClassifier.IsWpfRenderPath(e.Exception)
                                                         && this.renderOomRecoveryGate.TryRecover(Environment.TickCount64))
                                                     {
                                                         this.logger.Value.Warning(
                                                             "Recovered from transient WPF render-path OutOfMemoryException: {Exception}",
                                                             e.Exception);
                                                         // Requests a full, optimized, non-blocking,
                                                         // non-compacting collection. In Optimized mode the
                                                         // runtime may decline to collect, so this only gives
                                                         // the next render pass a chance to find memory.
                                                         GC.Collect(GC.MaxGeneration, GCCollectionMode.Optimized, false, false);
                                                         e.Handled = true;
                                                         return;
                                                     }

                                                     // The gate is asked once per matching exception,
                                                     // allowing 3 within 10,000 ms. When it refuses, the
                                                     // exception goes on to the later checks.
                                                     if (UnhandledExceptionClassifier.IsFontFaceLoadFailure(e.Exception)
                                                         && this.fontFaceRecoveryGate.TryRecover(Environment.TickCount64))
                                                     {
                                                         this.logger.Value.Warning(
                                                             e.Exception,
                                                             "Recovered from WPF font face load failure");
                                                         e.Handled = true;
                                                         return;
                                                     }

                                                     // Clear the stuck flag so the refresh pipeline
                                                     // recovers on the next OS palette broadcast.
                                                     if (UnhandledExceptionClassifier.IsSystemResourceRefreshFailure(e.Exception)
                                                         && SystemResourcesAreChangingField is not null
                                                         && this.systemResourceRefreshRecoveryGate.TryRecover(Environment.TickCount64))
                                                     {
                                                         // Writes false into WPF's static internal flag
                                                         // through reflection; the null target selects the
                                                         // static field. The branch is skipped when the
                                                         // reflection lookup found no field.
                                                         SystemResourcesAreChangingField.SetValue(null, false);
                                                         this.logger.Value.Warning(
                                                             e.Exception,
                                                             "Recovered from WPF system resource refresh failure");
                                                         e.Handled = true;
                                                         return;
                                                     }

                                                     if (UnhandledExceptionClassifier.IsWindowRestoreBoundsFailure(e.Exception))
                                                     {
                                                         this.logger.Value.Warning(
                                                             "Recovered from WPF restore-bounds failure: {Exception}",
                                                             e.Exception);
                                                         // BeginInvoke queues the resync on the dispatcher,
                                                         // so it runs after this handler returns rather than
                                                         // during exception handling.
                                                         Dispatcher.BeginInvoke(new Action(ResyncWindowStates));
                                                         e.Handled = true;
                                                         return;
                                                     }

                                                     // Not a recovery. It only attaches the current stack
                                                     // to the exception's Data before the generic
                                                     // handling below reports it.
                                                     if (UnhandledExceptionClassifier.IsDispatcherProcessingSuspendedFailure(e.Exception))
                                                     {
                                                         InspectExceptionForEarlyCrash(e.Exception);
                                                     }

                                                     // Reached by every exception that no branch above
                                                     // claimed. e.Handled stays false, so WPF's default
                                                     // unhandled-exception behaviour follows.
                                                     this.HandleUnhandledException(e.Exception);
                                                 };
            AppDomain.CurrentDomain.UnhandledException += (_, e) =>
                                                      {
                                                          // An ExceptionObject that is not an Exception is
                                                          // dropped without logging.
                                                          if (e.ExceptionObject is not Exception exception) return;

                                                          // Non-terminating AppDomain handler: log only, never set
                                                          // hasUnhandledException or show a message. That would mislabel
                                                          // a recoverable exception as a crash and later fatally log it.
                                                          if (!e.IsTerminating)
                                                          {
                                                              this.logger.Value.Warning(exception,
                                                                  "Unhandled exception on AppDomain handler; process continues");
                                                              return;
                                                          }

                                                          // Only terminating exceptions reach the shared
                                                          // handler, which may set hasUnhandledException and
                                                          // show the dialog.
                                                          this.HandleUnhandledException(exception);
                                                      };
            // Classify and downgrade expected/recoverable causes to Warning,
            // keep Error for unexpected, actionable task failures.
            TaskScheduler.UnobservedTaskException += this.TaskSchedulerUnobservedTaskException;
            // Disposal errors on exit are logged as warnings, and Cleanup runs in finally, so a
            // running update is still awaited even if disposal threw.
            this.Exit +=
                (_, _) =>
                {
                    try
                    {
                        this.logger.Value.Info(" ======== Application Exit =======");
                        this.disposeOnAppExit.Dispose();
                    }
                    catch (Exception exception)
                    {
                        this.logger.Value.Warning("Exception during application exit: {Exception}", exception);
                    }
                    finally
                    {
                        this.Cleanup();
                    }
                };
            // Cancels a Windows logoff or shutdown while the installer reports an active update.
            this.SessionEnding += (_, e) => { if (this.installer.Value.IsUpdateActive) e.Cancel = true; };
            // Both registrations are class handlers on Window, so they apply to every Window
            // instance in the process.
            windowFlowDirectionUpdater.RegisterEventHandler();
            RegisterAppGlobalEventHandlers();
        }
        catch (Exception exception)
        {
            // Stored rather than rethrown, so InitializeComponent still runs and OnStartup can
            // show the error.
            this.logger.Value.Error("Critical exception in App(): {Exception}", exception);
            this.criticalException = exception;
        }

        // Runs outside the try block but catches its own exceptions, so a failed signature check
        // never reaches criticalException.
        this.TestSignature();

        this.InitializeComponent();
    }
    
    // Resync every already-open window after a WPF restore-bounds failure.
    private void ResyncWindowStates()
    {
        // Runs from the dispatcher queue after a restore-bounds failure was handled. It covers
        // every Window the app holds at that moment, and the helper does the per-window work with
        // the native methods.
        WindowStateHelper.ResyncWindowStates(this.Windows.OfType<Window>(), this.nativeMethods, this.logger.Value);
    }

    private void NeutraliseGlassFrames()
    {
        // Called from both the dispatcher handler and InitializeProgram's glass-frame catch. It
        // acts only on the windows open at call time.
        WindowChromeHelper.NeutraliseGlassFrames(
            this.Windows.OfType<Window>(),
            this.logger.Value);
    }

    private void RegisterAppGlobalEventHandlers()
    {
        try
        {
            // Preview events tunnel from the window root, so a class handler on Window sees every
            // mouse press and key press before child controls handle it.
            EventManager.RegisterClassHandler(typeof(Window), UIElement.PreviewMouseDownEvent, new MouseButtonEventHandler(this.OnUserActivity));
            EventManager.RegisterClassHandler(typeof(Window), UIElement.PreviewKeyDownEvent, new RoutedEventHandler(this.OnUserActivity));
        }
        catch (Exception exception)
        {
            this.logger.Value.Error("Could not register app global event handlers: {Exception}", exception);
        }
    }

    /// <summary>
    /// One handler serves both mouse and key events because MouseButtonEventArgs derives from
    /// RoutedEventArgs. Each press signals activity to the view model.
    /// </summary>
    private void OnUserActivity(object sender, RoutedEventArgs e) => this.appViewModel.SignalAppActivity();

    private void TestSignature()
    {
        try
        {
            // Assembly.Location is empty for single-file or in-memory loads. In that case the
            // check is skipped without logging.
            var appLocation = this.GetType().Assembly.Location;
            if(!string.IsNullOrEmpty(appLocation))
            {
                // The result is only logged. Startup continues whether or not the signature is
                // valid.
                var isValidSigned = this.nativeMethods.VerifyEmbeddedSignature(appLocation);
                this.logger.Value.Info("valid Signature: {IsSigned}", isValidSigned);
            }
        }
        catch (Exception exception)
        {
            this.logger.Value.Warning(exception, "Could not verify the embedded signature");
        }
    }

    /// <summary>
    /// Decides in a fixed order whether to start. A direct exe start restarts the app; an earlier
    /// unhandled exception or a constructor failure stops here; an uninstall run returns before any
    /// startup step. Through finally, base.OnStartup runs in every case, including the early
    /// returns.
    /// </summary>
    protected override void OnStartup(StartupEventArgs e)
    {
        try
        {
            // This executable should never be executed
            if (this.exeStartFromUserDetector.IsAppStartedViaExeFileFromUser)
            {
                this.logger.Value.Warning("Detected barebone exe start. Restarting proper.");
                // Shuts this instance down and, if the installer allows it, restarts the app once
                // the program exits.
                this.Restart(RestartAdminMode.DoNotRestartAsAdmin);
                return;
            }

            if (this.hasUnhandledException)
            {
                // Some people somehow run the exe directly which results in console errors. We don't start the app in this case, but wait until
                // the unhandled exception is caught so it can be reported.
                return;
            }

            if (this.criticalException is not null)
            {
                // Logs and shows the constructor's exception, then shuts down with exit code 1.
                this.HandleCriticalError(this.criticalException);
                return;
            }

            try
            {
                // An uninstall run returns before logging its arguments or running any startup
                // step.
                if (this.programArguments.IsUninstall)
                {
                    return;
                }

                this.logger.Value.Info("DeepL starting with {Arguments}", e.Args);
                this.InitializeProgram();
            }
            catch (Exception exception)
            {
                this.logger.Value.Error(exception, "Critical exception in OnStartup");
                // Exceptions are already caught inside InitializeProgram, so this catch handles
                // only failures outside it, such as logging the arguments.
                this.HandleCriticalError(exception);
            }
        }
        finally
        {
            base.OnStartup(e);
        }
    }

    /// <summary>
    /// Runs the startup steps in order. Each OrOfferRepair call returns true when its step was
    /// intercepted and shutdown has begun, and the method then returns at once. A DWM glass-frame
    /// failure anywhere in the sequence leaves the later steps skipped but keeps the app alive; any
    /// other exception is treated as critical.
    /// </summary>
    private void InitializeProgram()
    {
        try
        {
            // The marker is deleted in ShutdownApplication and when a step is intercepted, so its
            // presence tracks a live instance.
            this.uiTestManager.TouchFile("running.txt");
            // The IPC listener starts before any step that can shut the app down.
            this.ipcListener.StartListening();

            if (this.ResolveLazyDependenciesOrOfferRepair()) return;
            // No update check runs on the first run. DoFirstRunRoutine runs instead, after the
            // main window has been created.
            if (!this.installer.Value.IsFirstRun)
            {
                this.installer.Value.CheckForUpdates();
            }

            this.logger.Value.Info("=== Starting DeepL, Version {AppVersion} ===", this.appInfo.Version);

            if (this.InitializeBrowserOrOfferRepair()) return;

            this.logger.Value.Info("Starting container initialization.");
            // Folder of the loaded WPF assembly. The guard uses it to judge bad-image-format
            // failures through ExceptUnrootedBadImageFormatOutsideStore instead of its default
            // predicate.
            var wpfAssemblyFolder = Path.GetDirectoryName(typeof(Window).Assembly.Location);
            // Dispatcher.Invoke runs OnMainWindowStarting synchronously on the UI thread; the
            // returned window is discarded here.
            if (this.RunStartupStepOrOfferRepair(() => this.Dispatcher.Invoke(this.OnMainWindowStarting),
                                                 DamagedInstallationGuard.ExceptUnrootedBadImageFormatOutsideStore(
                                                     wpfAssemblyFolder))) return;

            this.logger.Value.Info("Container initialized.");
            if (this.installer.Value.IsFirstRun)
            {
                this.installer.Value.DoFirstRunRoutine();
            }

            // Only a regular start counts as a new open; a launch-on-login
            // start is not counted as if it was started by the user.
            if (!this.programArguments.IsAutoStart)
            {
                this.appViewModel.PublishAppStartedStatistic();
            }

            // The tray icon stays hidden during onboarding and is shown only afterwards, unless a
            // shutdown began in the meantime.
            this.displayTrayIcon.Value.Hide();

            this.startMainWindow.Value.ShowOnboarding();

            // Shutdown requested during onboarding (update, exit). Skip the
            // tray and windows of a closing app.
            if (this.IsShuttingDownApplication) return;

            this.displayTrayIcon.Value.Show();

            // Window state comes from the command-line flags.
            this.startMainWindow.Value.Show(this.programArguments.IsMinimized, this.programArguments.IsMaximized);

            if (this.programArguments.IsFileNameValid)
            {
                // The single file argument is wrapped in a one-element array because TranslateFile
                // takes an array of paths.
                this.events.Publish(new TranslateFile(new[] {this.programArguments.FileName}, true));
            }

            // The assistant starts only after the main window is shown, so it never runs when an
            // earlier step stopped startup.
            this.assistantListener.Value.StartAssistant();

            if (this.programArguments.HasNmHostMessage)
            {
                // Only the message length is logged, not its content.
                this.logger.Value.Info("Received native messaging host message via cli, of length {MessageLength}", this.programArguments.NmHostMessage.Length);
                this.nativeMessagingCommunication.ProcessReceivedMessage(this.programArguments.NmHostMessage);
            }
        }
        catch (Exception exception) when (UnhandledExceptionClassifier.IsDwmGlassFrameFailure(exception))
        {
            // Unlike other failures, this one does not call HandleCriticalError. The app keeps
            // running with whatever steps completed before the throw.
            this.logger.Value.Warning(
                exception,
                "Suppressed DWM glass-frame failure during InitializeProgram; startup is incomplete");
            NeutraliseGlassFrames();
        }
        catch (Exception exception)
        {
            this.logger.Value.Error(exception, "Critical exception in InitializeProgram");
            // Reports through the single-shot handler and shuts down with exit code 1.
            this.HandleCriticalError(exception);
        }
    }

    /// <summary>
    /// Resolves the app's lazy startup services under the damaged-installation guard.
    /// See <see cref="DamagedInstallationGuard"/>.
    /// </summary>
    private bool ResolveLazyDependenciesOrOfferRepair() =>
        RunStartupStepOrOfferRepair(() =>
                                    {
                                        // Reading Value forces construction, so a constructor
                                        // failure surfaces inside the guard instead of at a later
                                        // first use.
                                        _ = this.installer.Value;
                                        _ = this.displayTrayIcon.Value;
                                        _ = this.assistantListener.Value;
                                    });

    private bool InitializeBrowserOrOfferRepair()
    {
        var isCefInitialized = false;
        // The lambda sets the captured local. If the guard intercepts the step, the method returns
        // true before that value is read.
        if (this.RunStartupStepOrOfferRepair(() => isCefInitialized = this.browserInitializer.Value.Initialize())) return true;

        // Log only when initialization ran and succeeded.
        if (isCefInitialized)
        {
            this.logger.Value.Info("## Initialized cef ##");
        }

        return false;
    }

    /// <summary>
    /// Runs one startup step under the damaged-installation guard and offers the
    /// repair when the step fails on a damaged install. See
    /// <see cref="DamagedInstallationGuard"/>.
    /// </summary>
    /// <param name="step">The startup step to run and intercept.</param>
    /// <param name="isRepairable">Optional override of the repairable predicate.</param>
    /// <returns><see langword="true"/> when the step is intercepted; the app
    /// is closing and the startup sequence must stop.</returns>
    private bool RunStartupStepOrOfferRepair(
        Action                                     step,
        Func<DamagedInstallationDiagnosis, bool>? isRepairable = null)
    {
        // A new guard is built for each step, with IsMinimized and RunningAppPromptTimeout passed
        // through. A null isRepairable leaves the guard's own predicate in place.
        var wasInterrupted = new DamagedInstallationGuard(
                                 this.logger.Value,
                                 this.programArguments.IsMinimized,
                                 DamagedInstallationGuard.RunningAppPromptTimeout)
                             .RunOrOfferRepair(step, isRepairable);
        if (wasInterrupted)
        {
            // Same teardown as ShutdownApplication except for the statistics flush: remove the
            // marker, set the flag, then call Shutdown.
            this.uiTestManager.DeleteFile("running.txt");
            this.IsShuttingDownApplication = true;
            this.Shutdown();
        }

        return wasInterrupted;
    }

    /// <summary>
    /// Defers the installer restart to the program's Exit event, and only if CanRestart was true at
    /// call time; otherwise the app simply shuts down. The local handler unsubscribes itself after
    /// running once.
    /// </summary>
    public void Restart(RestartAdminMode restartAdminMode)
    {
        if (this.installer.Value.CanRestart)
            this.program.Exit += OnProgramExit;
        // Shutdown happens in both cases. The subscribed restart, if any, fires only when the
        // program later raises Exit.
        this.ShutdownApplication();
        this.logger.Value.Info("Restarting the app");
        return;

        void OnProgramExit()
        {
            this.installer.Value.Restart(restartAdminMode);
            this.program.Exit -= OnProgramExit;
        }
    }

    public void ShutdownApplication()
    {
        this.uiTestManager.DeleteFile("running.txt");
        // Write the pending statistic buffer before the installer may restart the app.
        this.appViewModel.FlushBufferedStatistics();
        this.IsShuttingDownApplication = true;
        // Shutdown raises Exit, whose handler disposes app-lifetime objects and waits for a
        // running update.
        this.Shutdown();
    }

    private void OnSessionEnding(object sender, SessionEndingCancelEventArgs e)
    {
        // Only sets the shutdown flag; it does not cancel the session.
        this.IsShuttingDownApplication = true;
    }

    /// <summary>
    /// Picks the log level for unobserved task exceptions. An aggregate made only of RPC failures,
    /// or one with a known non-actionable fault, is logged as a Warning, the latter with its
    /// reason; anything else is an Error.
    /// </summary>
    private void TaskSchedulerUnobservedTaskException(object? sender, UnobservedTaskExceptionEventArgs e)
    {
        if (UnhandledExceptionClassifier.IsOnlyRpcFailures(e.Exception))
        {
            this.logger.Value.Warning(e.Exception, "TaskSchedulerUnobservedTaskException");
        }
        else if (UnhandledExceptionClassifier.GetNonActionableFault(e.Exception) is { } fault)
        {
            this.logger.Value.Warning(e.Exception,
                                      "TaskSchedulerUnobservedTaskException (non-actionable: {Reason})",
                                      fault);
        }
        else
        {
            this.logger.Value.Error(e.Exception, "TaskSchedulerUnobservedTaskException");
        }
    }

    /// <summary>
    /// A null exception is ignored. Otherwise the exception goes through the single-shot handler
    /// and the app shuts down with exit code 1. If an exception was already reported, only the
    /// shutdown takes effect.
    /// </summary>
    private void HandleCriticalError(Exception? exception)
    {
        if (exception is not null)
        {
            this.HandleUnhandledException(exception);
            this.Shutdown(1);
        }
    }

    /// <summary>
    /// Asks the store diagnosis, with this assembly's version, whether the exception points to a
    /// damaged assembly; true means it was recorded. Any exception during diagnosis, including
    /// while creating the lazy service, yields false, and even logging that failure is guarded.
    /// </summary>
    private bool TryRecordDamagedAssembly(Exception? exception)
    {
        try
        {
            return this.storeDiagnosis.Value.RecordIfDamagedAssembly(exception, typeof(App).Assembly.GetName().Version);
        }
        catch (Exception damagedAssemblyDiagnosisException)
        {
            try
            {
                this.logger.Value.Warning(damagedAssemblyDiagnosisException, "HandleUnhandledException: damaged assembly diagnosis failed");
            }
            catch
            {
                // Logging may be broken too.
            }

            return false;
        }
    }

    /// <summary>
    /// Single-shot: the first call sets hasUnhandledException, and later calls return at once, so
    /// at most one exception is logged here and at most one dialog is shown.
    /// </summary>
    private void HandleUnhandledException(Exception exception)
    {
        if (this.hasUnhandledException)
            return;
        this.hasUnhandledException = true;

        var fault = UnhandledExceptionClassifier.GetNonActionableFault(exception);
        // When a non-actionable fault is found, TryRecordDamagedAssembly is never called, so such
        // faults are never recorded as damage. Only causes that are neither non-actionable nor
        // recorded damage are logged as Fatal.
        if (fault.HasValue)
        {
            // Still non-actionable, so Warning, not Error.
            this.logger.Value.Warning(exception,
                                      "HandleUnhandledException (non-actionable: {Reason})",
                                      fault.Value);
        }
        else if (this.TryRecordDamagedAssembly(exception))
        {
            this.logger.Value.Warning(
                exception,
                "HandleUnhandledException (damaged installation, repair offered at next start)");
        }
        else
        {
            this.logger.Value.Fatal(exception, "HandleUnhandledException");
        }

        // Exception-interop corruption gets no dialog.
        if (fault == UnhandledExceptionClassifier.NonActionableFault.ExceptionInteropCorruption)
        {
            return;
        }
        // Invoke blocks until the modal box closes, so the calling thread waits for the user, even
        // in a terminating AppDomain handler.
        this.Dispatcher.Invoke(() =>
                               {
                                   try
                                   {
                                       // Title and text come from the current localized texts. A
                                       // failure to show the box is only logged.
                                       System.Windows.MessageBox.Show(
                                           this.currentTextsViewModel.CurrentTexts.error_system_text,
                                           this.currentTextsViewModel.CurrentTexts.error_system_title,
                                           MessageBoxButton.OK,
                                           MessageBoxImage.Error);
                                   }
                                   catch (Exception innerException)
                                   {
                                       this.logger.Value.Warning("Could not show error message: {Exception}",
                                                            innerException);
                                   }
                               });
    }

    /// <summary>
    /// Called from the Exit handler and marshalled to the UI thread. It waits for an update only if
    /// the installer was ever created, so exiting never builds one.
    /// </summary>
    private void Cleanup() => this.Dispatcher.Invoke(() =>
                                                     {
                                                         if (this.installer.IsValueCreated)
                                                             this.installer.Value.WaitUntilUpdateComplete();
                                                     });

    /// <summary>
    /// Returns the resource when it exists and is a T. A missing resource and a type mismatch both
    /// log an Error and return default, which is null for reference types and zero for value types.
    /// </summary>
    public T FindResourceByName<T>(string resourceName)
    {
        var resource = this.TryFindResource(resourceName);
        if (resource is T result)
        {
            return result;
        }

        this.logger.Value.Error("Could not find resource {Name} as Type {Type}", resourceName, typeof(T).Name);
        return default!;
    }

    /// <summary>
    /// Calls defaultProvider only when the lookup result is null. A failed lookup still logs its
    /// Error first.
    /// </summary>
    public T FindResourceByNameOrDefault<T>(string resourceName, Func<T> defaultProvider)
    {
        var result = this.FindResourceByName<T>(resourceName);
        return result is null ? defaultProvider() : result;
    }

    /// <summary>
    /// Same as the provider overload, but returns a ready value instead of calling a factory.
    /// </summary>
    public T FindResourceByNameOrDefault<T>(string resourceName, T defValue)
    {
        var result = this.FindResourceByName<T>(resourceName);
        return result is null ? defValue : result;
    }

    /// <summary>
    /// True for any non-null resource of any type, without logging.
    /// </summary>
    public bool IsResourceExists(string resourceName) => this.TryFindResource(resourceName) is not null;

    /// <summary>
    /// Resolved once by reflection from WPF's internal SystemResources class. It stays null if that
    /// type or field is absent, which disables the resource-refresh recovery.
    /// </summary>
    private static readonly FieldInfo? SystemResourcesAreChangingField =
        typeof(FrameworkElement).Assembly
                                .GetType("System.Windows.SystemResources")
                                ?.GetField("SystemResourcesAreChanging",
                                           BindingFlags.Static | BindingFlags.NonPublic);

    /// <summary>
    /// Explicit IApp implementation that returns the application's own dispatcher.
    /// </summary>
    Dispatcher IApp.Dispatcher => this.Dispatcher;

    /// <summary>
    /// Stores a truncated copy of the current thread's stack in exception.Data under a string key,
    /// so the report carries the stack at the point of handling. Any error while doing this is
    /// swallowed.
    /// </summary>
    internal static void InspectExceptionForEarlyCrash(Exception exception)
    {
        try
        {
            exception.Data["sentry:UiThreadStack"] = StackTraceTruncation.Truncate(Environment.StackTrace);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Builds the main window through the lazy starter and registers it as Application.MainWindow.
    /// The MainWindow setter requires the UI thread, so InitializeProgram invokes this through the
    /// dispatcher.
    /// </summary>
    private Window OnMainWindowStarting()
    {
        var result = this.startMainWindow.Value.MainWindow;
        this.MainWindow = result;
        return result;
    }
}
