/*
 * Holds the main window's state for the view: size, position, window state, visibility, the
 * selected tab and overlay, and which tabs the current user may open. On construction it restores
 * the last saved window bounds, picks a starting tab, and subscribes to user feature changes and
 * voice-gate loading so tab availability and the selected tab follow the user's access.
 * SaveWindowPosition writes the bounds back through the window configuration handling. Statistics
 * for view opens and tab switches go out through one gate, CanPublishStatistics. Both
 * subscriptions are held in a CompositeDisposable that Dispose releases.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Disposables;
using System.Reactive;
using System.Windows.Input;
using DeepL.Utilities.DI;
using DeepL.Utilities.Events;
using DeepL.Utilities.Scheduling;
using DeepL.Utilities.Extensions;
using DeepL.Models.Configuration;
using DeepL.Models.Oidc.Api;
using DeepL.Models.OptionsHandling;
using DeepL.Models.Statistics.Domain;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.Browser;
using DeepL.ViewModels.FeatureIntroduction.Display;
using DeepL.ViewModels.TranslationHistory;

namespace DeepL.ViewModels.MainWindow
{
    sealed class MainWindowStateViewModel : ViewModelBase, IMainWindowStateViewModel, IContainerInstance, IDisposable
    {
        /// <summary>
        /// Per-machine settings (registered as non-roaming) for the start size. A stored value of
        /// -1 means no size was stored, so LoadLastWindowPosition falls back to the window
        /// configuration handling.
        /// </summary>
        internal static readonly String windowStartWidthConfigKey = "app.width";
        internal static readonly String windowStartHeightConfigKey = "app.height";

        private const Double defaultWidth = 1050;
        private const Double defaultHeight = 680;

        /// <summary>
        /// Fallback position used when the window configuration handling has no stored left or top.
        /// </summary>
        private static readonly Double startWindowLeft = 100;
        private static readonly Double startWindowTop = 100;

        private const Double minWindowHeight = 650.0;

        /// <summary>
        /// RestoreWindowCommand pushes into this subject and ObserveWindowRestore exposes it
        /// read-only. Restore is signalled to the view rather than set through WindowState.
        /// </summary>
        private readonly ISubject<Unit> restoreWindowSubject = new Subject<Unit>();
        private readonly CompositeDisposable compositeDisposable = new CompositeDisposable();

        private Boolean isBlockedValue;

        private readonly IWindowConfigurationHandling windowConfigurationHandling;
        private readonly IEventPublisher eventPublisher;
        private readonly IAppConfiguration appConfiguration;
        private readonly IVoiceTabEligibility voiceTabEligibility;

        private Double width;
        private Double height;
        private WindowStateViewModel windowState;
        private Boolean isVisible;
        private Boolean isActive;
        private Boolean isFocused;
        private MainWindowTab selectedTab = MainWindowTab.Translator;
        private MainWindowOverlay selectedOverlay;
        private Boolean isTextTranslationTabAvailable;
        private Boolean isWriteTabAvailable;
        private Boolean isImageTranslationTabAvailable;
        private Boolean isDocumentTranslationTabAvailable;
        private Boolean isVoiceTabAvailable;

        private Double left = startWindowLeft;
        private Double top = startWindowTop;

        public Double Width
        {
            get => width;
            set => SetAndRaisePropertyChanged(ref width, value);
        }

        public Double Height
        {
            get => height;
            set => SetAndRaisePropertyChanged(ref height, value);
        }

        public Double Left
        {
            get => left;
            set => SetAndRaisePropertyChanged(ref left, value);
        }

        public Double Top
        {
            get => top;
            set => SetAndRaisePropertyChanged(ref top, value);
        }

        /// <summary>
        /// Derived from the default width: 1050 - 60 = 990.
        /// </summary>
        public Double MinWindowWidth
        {
            get => defaultWidth - 60.0;
        }

        public Double MinWindowHeight
        {
            get => minWindowHeight;
        }

        public WindowStateViewModel WindowState
        {
            get => windowState;
            set => SetAndRaisePropertyChanged(ref windowState, value);
        }

        public MainWindowTab SelectedTab
        {
            get => selectedTab;
            set
            {
                // The statistic and the IsTabContentsVisible notification only happen when the
                // value actually changes, so re-assigning the same tab is silent.
                // IsTabContentsVisible is computed from SelectedTab, so it needs its own
                // notification.
                if (SetAndRaisePropertyChanged(ref selectedTab, value))
                {
                    PublishStatisticsForCurrentSelectedTab();
                    RaisePropertyChanged(nameof(IsTabContentsVisible));
                }
            }
        }

        public Boolean IsTabContentsVisible
        {
            get => SelectedTab != MainWindowTab.None;
        }

        /// <summary>
        /// Maps the selected tab to its view-opened statistic kind. Any tab not listed, such as
        /// None, gives the enum's default value.
        /// </summary>
        public ViewOpenedKind SelectedViewOpenedKind
        {
            get => SelectedTab switch
            {
                MainWindowTab.Translator => ViewOpenedKind.Translate,
                MainWindowTab.ImageTranslator => ViewOpenedKind.ImageTranslate,
                MainWindowTab.DocTrans => ViewOpenedKind.DocumentTranslate,
                MainWindowTab.Write => ViewOpenedKind.Write,
                MainWindowTab.History => ViewOpenedKind.History,
                MainWindowTab.Voice => ViewOpenedKind.Voice,
                _ => default,
            };
        }

        public MainWindowOverlay SelectedOverlay
        {
            get => selectedOverlay;
            set
            {
                // IsOverlayShown is derived from SelectedOverlay, so it is raised only when the
                // overlay really changes.
                if (SetAndRaisePropertyChanged(ref selectedOverlay, value))
                {
                    RaisePropertyChanged(nameof(IsOverlayShown));
                }
            }
        }

        public Boolean IsOverlayShown
        {
            get => SelectedOverlay != MainWindowOverlay.None;
        }

        public IObservable<Unit> ObserveWindowRestore
        {
            get => restoreWindowSubject.AsObservable();
        }

        public Boolean IsVisible
        {
            get => isVisible;
            set
            {
                // A change in either direction calls PublishStatisticsForCurrentSelectedTab. Only
                // a change to visible publishes, because that method checks IsVisible.
                if (SetAndRaisePropertyChanged(ref isVisible, value))
                {
                    PublishStatisticsForCurrentSelectedTab();
                }
            }
        }

        public Boolean IsActive
        {
            get => isActive;
            set => SetAndRaisePropertyChanged(ref isActive, value);
        }

        public Boolean IsFocused
        {
            get => isFocused;
            set => SetAndRaisePropertyChanged(ref isFocused, value);
        }

        public Boolean IsBlocked
        {
            get => isBlockedValue;
            set => SetAndRaisePropertyChanged(ref isBlockedValue, value);
        }

        public Boolean IsTextTranslationTabAvailable
        {
            get => isTextTranslationTabAvailable;
            // Setters are private; only UpdateTabAvailability writes the availability flags.
            private set => SetAndRaisePropertyChanged(ref isTextTranslationTabAvailable, value);
        }

        public Boolean IsWriteTabAvailable
        {
            get => isWriteTabAvailable;
            private set => SetAndRaisePropertyChanged(ref isWriteTabAvailable, value);
        }

        public Boolean IsImageTranslationTabAvailable
        {
            get => isImageTranslationTabAvailable;
            private set => SetAndRaisePropertyChanged(ref isImageTranslationTabAvailable, value);
        }

        public Boolean IsDocumentTranslationTabAvailable
        {
            get => isDocumentTranslationTabAvailable;
            private set => SetAndRaisePropertyChanged(ref isDocumentTranslationTabAvailable, value);
        }

        public Boolean IsVoiceTabAvailable
        {
            get => isVoiceTabAvailable;
            private set => SetAndRaisePropertyChanged(ref isVoiceTabAvailable, value);
        }

        public ICommand MaximizeWindowCommand { get; }
        public ICommand MinimizeWindowCommand { get; }
        public ICommand RestoreWindowCommand { get; }

        public Boolean IsBootingUp { get; set; }

        public Boolean CanPublishStatistics { get; set; } = true;

        public MainWindowStateViewModel(
            IWindowConfigurationHandling windowConfigurationHandling,
            IHaveMainScheduler haveMainScheduler,
            ICurrentUserFeatures currentUserFeatures,
            IEventPublisher eventPublisher,
            IMainWindowTabSelector mainWindowTabSelector,
            IDisplayAssistantFeatureIntroduction displayAssistantFeatureIntroduction,
            IAppConfigurationRegistry appConfigurationRegistry,
            IAppConfiguration appConfiguration,
            IVoiceTabEligibility voiceTabEligibility)
        {
            this.windowConfigurationHandling = windowConfigurationHandling;
            this.voiceTabEligibility = voiceTabEligibility;
            this.eventPublisher = eventPublisher;
            this.appConfiguration = appConfiguration;

            // Registers both start-size keys with -1 as their default. LoadLastWindowPosition
            // reads them with the same -1 fallback and treats any negative value as not stored.
            appConfigurationRegistry.RegisterAppConfigurationSetting(windowStartWidthConfigKey, -1d, isRoamingSetting: false);
            appConfigurationRegistry.RegisterAppConfigurationSetting(windowStartHeightConfigKey, -1d, isRoamingSetting: false);

            width = defaultWidth;
            height = defaultHeight;

            // Minimize and maximize set WindowState directly. Restore only emits on the subject,
            // so the view decides how to restore.
            MinimizeWindowCommand = new SimpleCommand(() => WindowState = WindowStateViewModel.Minimized);
            MaximizeWindowCommand = new SimpleCommand(() => WindowState = WindowStateViewModel.Maximized);
            RestoreWindowCommand = new SimpleCommand(() => restoreWindowSubject.OnNextUnit());

            // Restores the bounds before the first tab is chosen and before the subscriptions
            // start.
            LoadLastWindowPosition();

            // Make sure the tab that is initially shown is one the user has access to.
            SelectedTab = mainWindowTabSelector.FirstTab;

            // StartWith gives CombineLatest an initial value, so tab availability is computed
            // without waiting for the voice gates. When the gates load later, the combination
            // emits again and voice availability is recomputed from the same user features.
            var voiceGatesLoaded = voiceTabEligibility.ObserveGatesLoaded.StartWith(Unit.Default);

            // Starts with the current features so the flags are set once at startup, then repeats
            // on every feature change. ObserveOn moves the updates onto the main scheduler, which
            // raises property changes on it.
            currentUserFeatures.ObserveUserFeatureChanges
                .StartWith(currentUserFeatures.UserFeatures)
                .CombineLatest(voiceGatesLoaded, (userFeatures, _) => userFeatures)
                .ObserveOn(haveMainScheduler.MainScheduler)
                .Subscribe(userFeatures =>
                {
                    UpdateTabAvailability(userFeatures);

                    // After availability is recomputed, a tab the user has lost access to is
                    // replaced by the tab selector's fallback. A tab that is still accessible is
                    // kept.
                    SelectedTab = mainWindowTabSelector.UpdateSelectedTab(SelectedTab);
                }).DisposeLaterBy(compositeDisposable);

            // Whenever an overlay other than None is selected, the assistant feature introduction
            // is hidden.
            this.ObserveProperty(nameof(SelectedOverlay))
                .ObserveOn(haveMainScheduler.MainScheduler)
                .Where(_ => SelectedOverlay != MainWindowOverlay.None)
                .Subscribe(_ => displayAssistantFeatureIntroduction.Hide())
                .DisposeLaterBy(compositeDisposable);
        }

        private void UpdateTabAvailability(UserFeatures userFeatures)
        {
            IsTextTranslationTabAvailable = userFeatures.CanAccessProduct(UserProduct.TextTranslation);
            IsWriteTabAvailable = userFeatures.CanAccessProduct(UserProduct.Write);
            // Image translation is gated on the text translation product, matching how the tab
            // selector treats ImageTranslator.
            IsImageTranslationTabAvailable = userFeatures.CanAccessProduct(UserProduct.TextTranslation);
            IsDocumentTranslationTabAvailable = userFeatures.CanAccessProduct(UserProduct.DocumentTranslation);
            // Voice availability comes from the voice eligibility service rather than from a user
            // product, so it can change when the voice gates load.
            IsVoiceTabAvailable = voiceTabEligibility.IsVoiceTabAvailableFor(userFeatures);
        }

        public void SaveWindowPosition()
        {
            // Bounds that fail the check, such as NaN or a zero width, are not written, so the
            // previously saved position is kept.
            if (IsMainWindowPositionValid())
            {
                windowConfigurationHandling.SetPosition(
                    WindowState switch
                    {
                        WindowStateViewModel.Minimized => MainWindowState.Minimized,
                        WindowStateViewModel.Maximized => MainWindowState.Maximized,
                        _ => MainWindowState.Normal
                    },
                    Left,
                    Top,
                    Width,
                    height);
            }
        }

        /// <summary>
        /// Width and height each come from the start-size setting when it is 0 or more, otherwise
        /// from the window configuration handling, otherwise from the default. The result is then
        /// raised to the minimum. For example, a stored width of 800 gives Max(800, 990) = 990.
        /// With no stored height and no configured height, the height is Max(680, 650) = 680.
        /// </summary>
        private void LoadLastWindowPosition()
        {
            var oldWidth = appConfiguration.GetValueOrDefault(windowStartWidthConfigKey, -1.0);
            if (oldWidth >= 0.0)
            {
                Width = Math.Max(oldWidth, MinWindowWidth);
            }
            else
            {
                Width = Math.Max(windowConfigurationHandling.WindowWidth ?? defaultWidth,
                   MinWindowWidth);
            }

            var oldHeight = appConfiguration.GetValueOrDefault(windowStartHeightConfigKey, -1.0);
            if (oldHeight >= 0.0)
            {
                Height = Math.Max(oldHeight, MinWindowHeight);
            }
            else
            {
                Height = Math.Max(windowConfigurationHandling.WindowHeight ?? defaultHeight,
                   MinWindowHeight);
            }

            Left = windowConfigurationHandling.WindowLeft ?? startWindowLeft;
            Top = windowConfigurationHandling.WindowTop ?? startWindowTop;

            // A missing or unknown last state falls back to Normal.
            WindowState = windowConfigurationHandling.LastWindowState switch
            {
                MainWindowState.Normal => WindowStateViewModel.Normal,
                MainWindowState.Minimized => WindowStateViewModel.Minimized,
                MainWindowState.Maximized => WindowStateViewModel.Maximized,
                _ => WindowStateViewModel.Normal
            };
        }

        private bool IsMainWindowPositionValid()
        {
            var result = true;

            // NaN fails both comparisons, so NaN counts as not finite just like the infinities.
            bool IsFinite(double x) => x > double.NegativeInfinity && x < double.PositiveInfinity;

            // Width and height must be finite and strictly positive. Top and left only need to be
            // finite, so negative positions (for example on a monitor left of the primary one) are
            // accepted.
            bool IsPositiveExtent(double x) => IsFinite(x) && x > 0;

            if (!IsFinite(Top) || !IsFinite(Left)
                               || !IsPositiveExtent(Height)
                               || !IsPositiveExtent(Width))
            {
                return false;
            }

            return result;
        }

        public void PublishStatisticsForCurrentSelectedTab()
        {
            // Nothing is sent while the window is hidden or when the selected tab's kind is
            // Invalid.
            if (IsVisible && SelectedViewOpenedKind != ViewOpenedKind.Invalid)
            {
                PublishEvent(new ViewOpenedStatistic(SelectedViewOpenedKind));
            }
        }

        /// <summary>
        /// Meant to be called with the target tab before SelectedTab changes, since it compares
        /// against the current tab. Switching to the tab already selected sends nothing.
        /// </summary>
        public void PublishTabSwitchAsStatistic(MainWindowTab toTab)
        {
            if (SelectedTab != toTab)
            {
                TabSwitchStatistic.Tab? tabSwitchStatisticTab = toTab switch
                {
                    MainWindowTab.Translator => TabSwitchStatistic.Tab.Translator,
                    MainWindowTab.DocTrans => TabSwitchStatistic.Tab.DocumentTranslator,
                    MainWindowTab.Write => TabSwitchStatistic.Tab.Write,
                    MainWindowTab.History => TabSwitchStatistic.Tab.History,
                    MainWindowTab.ImageTranslator => TabSwitchStatistic.Tab.ImageTranslator,
                    MainWindowTab.Voice => TabSwitchStatistic.Tab.Voice,
                    _ => null
                };

                // Tabs with no mapping, such as None, produce no statistic.
                if (tabSwitchStatisticTab.HasValue)
                {
                    PublishEvent(new TabSwitchStatistic(tabSwitchStatisticTab.Value));
                }
            }
        }

        public void PublishVoiceTabShownStatistic()
        {
            PublishEvent(new VoiceStatistic(VoiceStatistic.Action.TabShown));
        }

        /// <summary>
        /// Single gate for every statistic from this view model. While CanPublishStatistics is
        /// false, all messages are dropped rather than queued.
        /// </summary>
        private void PublishEvent(object message)
        {
            if (CanPublishStatistics)
            {
                eventPublisher.Publish(message);
            }
        }

        public void Dispose() => compositeDisposable.Dispose();
    }
}
