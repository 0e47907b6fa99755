/*
 * Shows a popup that translates text captured from another application into a chosen target
 * language and lets the user copy the result or send it to the main window. The constructor builds
 * the sorted language list and restores the last and recently used targets from instance
 * preferences. It then wires the commands and subscriptions and schedules a first run on the main
 * scheduler, which detects the source language to pick a target before translating. Each run keeps
 * its own CancellationTokenSource in runningCancellationTokenSource, and starting a new run
 * cancels the previous one. Results are cached per target culture, closing is signalled through
 * ObserveClose after a close statistic is recorded, and Dispose cancels any run and releases the
 * subscriptions.
 */
using DeepL.Models.OptionsHandling;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.Localization;
using DeepL.ViewModels.QuickTranslate.Replace;
using MrMeeseeks.ResXToViewModelGenerator;
using System;
using System.Linq;
using System.Windows.Input;
using DeepL.Models.Localization;
using DeepL.Models.Tooling;
using DeepL.ViewModels.ContextualPopup.Display;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using DeepL.Models.Oidc.Api;
using DeepL.Models.Browser;
using System.Reactive.Disposables;
using System.Threading;
using DeepL.Utilities.Culture;
using DeepL.Utilities.Scheduling;
using DeepL.Utilities.Extensions;
using DeepL.ViewModels.Translator;
using DeepL.Models.Tooling.Features;
using DeepL.Models.HardBlock;
using DeepL.ViewModels.Translator.Bridge;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DeepL.Utilities.DI;
using DeepL.ViewModels.MainWindow.Display;
using DeepL.Models.FeatureUsageHistory;
using DeepL.Models.Statistics.Domain;
using DeepL.Models.Translator;
using DeepL.Models.Utm;
using DeepL.ViewModels.Messages;
using DeepL.ViewModels.Oidc.Display;
using DeepL.ViewModels.SignUp.Display;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.Experiments;
using DeepL.ViewModels.Experiments.Pt609;
using DeepL.ViewModels.QuickTranslate.Statistics;

namespace DeepL.ViewModels.QuickTranslate;

/// <summary>
/// One instance serves one ContextualPopupRequest: its source text, open type, position and source
/// window stay fixed, so cached results and statistics all refer to the same captured text.
/// </summary>
internal sealed class QuickTranslateViewModel : ViewModelBase, IQuickTranslateViewModel, IDisposable, IScopeInstance
{
    /// <summary>
    /// Caps RecentlyUsedLanguages in two places: Take when reading stored codes, and trimming the
    /// last entry when a new one is added.
    /// </summary>
    private static readonly int maxRecentlyUsedLanguages = 3;
    /// <summary>
    /// A run that completes within 500 ms disposes the timer before it fires, so the translating
    /// indicator never appears for fast or cached results.
    /// </summary>
    private static readonly TimeSpan loadingIndicatorDelay = TimeSpan.FromMilliseconds(value: 500);
    /// <summary>
    /// Supplies the source text, the open type that switches replace-onboarding behaviour, the
    /// initial window position, and the source process id and window handle used to build requests
    /// for the main window.
    /// </summary>
    private readonly ContextualPopupRequest request;
    private readonly IInstancePreferencesHandling instancePreferencesHandling;
    private readonly ICultures cultures;
    private readonly ICulturesViewModel culturesViewModel;
    private readonly ICurrentCultureInfo currentCultureInfo;
    private readonly ITextTranslatorViewModel textTranslatorViewModel;
    private readonly ILogger logger;
    private readonly IHaveMainScheduler haveMainScheduler;
    /// <summary>
    /// Arguments are the source process id, the source window handle and the text, in that order,
    /// as CreateTranslationRequest passes them.
    /// </summary>
    private readonly Func<int, IntPtr, string, QuickTranslateShortcutText> shortcutTextFactory;
    private readonly Func<ShortcutText, ITextTransformationRequest> textTransformationRequestFactory;
    private readonly ITranslationRequestHandler translationRequestHandler;
    private readonly ITextTranslatorBridge textTranslatorBridge;
    private readonly IDisplayMainWindow displayMainWindow;
    private readonly IClipboardWriter clipboardWriter;
    private readonly IDialogConfigurationHandling dialogConfigurationHandling;
    private readonly ICurrentUser currentUser;
    private readonly ICurrentUserFeatures currentUserFeatures;
    private readonly IHardBlockChecker hardBlockChecker;
    private readonly ICurrentIdentity currentIdentity;
    private readonly IToolingService toolingService;
    private int windowTop;
    private int windowLeft;
    private bool isTargetLanguagePopupOpen;
    private IQuickTranslateLanguageViewModel targetLanguage;
    /// <summary>
    /// Time of the last close of the language popup, read by the IsTargetLanguagePopupOpen setter
    /// to drop an open that comes too soon after a close.
    /// </summary>
    private DateTimeOffset? lastPopupCloseTimestamp;
    private QuickTranslationState quickTranslationState;
    /// <summary>
    /// Source of the run in progress, or null when none runs. StartFirstTranslation and
    /// ScheduleNextTranslate set it; their finally blocks clear it only while it is still theirs,
    /// and CancelTranslation clears it unconditionally.
    /// </summary>
    private CancellationTokenSource runningCancellationTokenSource;
    private QuickTranslationError quickTranslationError;
    private bool showLoadingIndicator;
    private bool isDeactivationPopupOpen;
    /// <summary>
    /// Plays the same role for the deactivation popup as lastPopupCloseTimestamp does for the
    /// language popup.
    /// </summary>
    private DateTimeOffset? lastDeactivationPopupCloseTimestamp;

    private readonly CompositeDisposable compositeDisposable = [];
    /// <summary>
    /// Keyed by target culture only, which holds because the source text never changes for this
    /// instance. Entries are added after a successful call and nothing in this class removes them,
    /// so switching back to a language reuses its result without a hard-block check or a network
    /// call.
    /// </summary>
    private readonly IDictionary<CultureInfo, ToolingTranslateResult> cachedTranslations = new ConcurrentDictionary<CultureInfo, ToolingTranslateResult>();
    /// <summary>
    /// Disposed with compositeDisposable; CloseWindow checks IsDisposed so a close after Dispose
    /// does not call OnNext on a disposed subject.
    /// </summary>
    private readonly Subject<Unit> closeSubject = new();
    private readonly IQuickTranslateTracker tracker;

    public IObservable<Unit> ObserveClose => closeSubject.AsObservable();

    public ICurrentTextsViewModel CurrentTextsViewModel { get; }

    public int WindowTop
    {
        get => windowTop;
        set => SetAndRaisePropertyChanged(ref windowTop, value);
    }

    public int WindowLeft
    {
        get => windowLeft;
        set => SetAndRaisePropertyChanged(ref windowLeft, value);
    }

    public int WindowMinWidth => 520;

    public int WindowMinHeight => 260;

    /// <summary>
    /// Hidden in replace onboarding mode and, in any other mode, once the dialog configuration
    /// reports that the nudge has already been shown.
    /// </summary>
    public bool ShowNudge => request.OpenType != ContextualPopupOpenType.ReplaceWithQuickTranslation && !dialogConfigurationHandling.HasQuickTranslateNudgeBeenShown;

    public bool HighlightReplace => request.OpenType == ContextualPopupOpenType.ReplaceWithQuickTranslation;

    /// <summary>
    /// Built once in the constructor and sorted by display name. FindLanguageViewModel only returns
    /// elements of this array, so the recently used list can use Contains and Remove on those same
    /// instances.
    /// </summary>
    public IQuickTranslateLanguageViewModel[] PossibleLanguages { get; }

    public IQuickTranslateLanguageViewModel TargetLanguage
    {
        get => targetLanguage;
        private set
        {
            // Only the private setter changes the selection flags. The constructor writes the
            // backing field directly before the first set, so oldValue is never null when the
            // flags are flipped. Nothing changes when the same instance is set again.
            var oldValue = targetLanguage;
            if (SetAndRaisePropertyChanged(ref targetLanguage, value))
            {
                oldValue.IsSelected = false;
                value.IsSelected = true;
                UpdateSelectedTargetLanguageSpeechText();
            }
        }
    }

    /// <summary>
    /// Kept current by the collection-change subscription in the constructor, which raises
    /// PropertyChanged for this property on every add or remove.
    /// </summary>
    public bool HasRecentlyUsedLanguages => RecentlyUsedLanguages.Any();

    public bool IsTargetLanguagePopupOpen
    {
        get => isTargetLanguagePopupOpen;
        set
        {
            // Every close stamps the time, even if the popup was already closed.
            if (!value)
            {
                lastPopupCloseTimestamp = DateTimeOffset.Now;
            }

            // Example: a close at t=0 followed by an open at t=100 ms is dropped and the popup
            // stays closed; an open at t=200 ms is applied.
            if (value && lastPopupCloseTimestamp.HasValue &&
                !(DateTimeOffset.Now - lastPopupCloseTimestamp > TimeSpan.FromMilliseconds(150)))
            {
                // Prevent a reopen of the popup when the index has changed/has toggled exactly 150ms-> Selecting the same string effectively doesn't close and reopen the popup control
                return;
            }
            else
            {
                // Reached for every close and for any open after the 150 ms window, or when no
                // close has been recorded yet.
                SetAndRaisePropertyChanged(ref isTargetLanguagePopupOpen, value);
            }
        }
    }

    public ICommand OpenTargetLanguagePopupCommand { get; }

    public ICommand SelectTargetLanguageCommand { get; }

    private string selectedTargetLanguageSpeechText = string.Empty;

    /// <summary>
    /// Built by UpdateSelectedTargetLanguageSpeechText from the current localized template and the
    /// target's display name.
    /// </summary>
    public string SelectedTargetLanguageSpeechText
    {
        get => selectedTargetLanguageSpeechText;
        private set => SetAndRaisePropertyChanged(ref selectedTargetLanguageSpeechText, value);
    }

    /// <summary>
    /// Moves through Preparing, SourceLanguage, Translating and TranslationFinished, or Error;
    /// SendToWebViewAsync only reuses a result in the TranslationFinished state.
    /// </summary>
    public QuickTranslationState QuickTranslationState
    {
        get => quickTranslationState;
        private set => SetAndRaisePropertyChanged(ref quickTranslationState, value);
    }

    private string translation = string.Empty;

    public string Translation
    {
        get => translation;
        private set => SetAndRaisePropertyChanged(ref translation, value);
    }

    public QuickTranslationError QuickTranslationError
    {
        get => quickTranslationError;
        private set => SetAndRaisePropertyChanged(ref quickTranslationError, value);
    }

    public bool ShowTranslatingIndicator
    {
        get => showLoadingIndicator;
        private set => SetAndRaisePropertyChanged(ref showLoadingIndicator, value);
    }

    /// <summary>
    /// Set to null at the start of each TranslateAsync and set again only after a run succeeds and
    /// has not been cancelled, so it never holds a result from an earlier target while a new one is
    /// pending.
    /// </summary>
    public ToolingTranslateResult LastTextTranslationResult { get; private set; }

    /// <summary>
    /// Read from the current user's features; the constructor subscription raises PropertyChanged
    /// when those features change.
    /// </summary>
    public int MaxTextLength => currentUserFeatures.UserFeatures.Translator.MaxCharacterCountPerRequest;

    public bool IsAnonymousUser => currentUser.User.IsAnonymous;

    public bool IsFreeUser => currentUser.User.IsFreeAccount;

    /// <summary>
    /// The localized banner text contains a "%@" placeholder, which is removed rather than filled
    /// in.
    /// </summary>
    public string InvoluntaryLogoutMessage => this.CurrentTextsViewModel.CurrentTexts.logoutBanner_loggedOut.Replace("%@", string.Empty);

    /// <summary>
    /// Most recent first, holding at most maxRecentlyUsedLanguages entries; its order is written
    /// back to instance preferences on every selection.
    /// </summary>
    public ObservableCollection<IQuickTranslateLanguageViewModel> RecentlyUsedLanguages { get; } = [];

    public bool IsInOnboardingMode => request.OpenType == ContextualPopupOpenType.ReplaceWithQuickTranslation;

    public ICommand CopyTranslationCommand { get; }

    public ICommand OpenDeepLCommand { get; }

    public ICommand RetryTranslationCommand { get; }

    public ICommand ShowSignUpCommand { get; }

    public ICommand ShowTryProCommand { get; }

    public ICommand ShowLoginCommand { get; }

    public ICommand AcceptInvoluntaryLogoutCommand { get; }

    public bool IsQuickTranslateDeactivationPopupOpen
    {
        get => isDeactivationPopupOpen;
        // Uses the same timestamp rule as IsTargetLanguagePopupOpen: a close always stamps the
        // time, and an open within 150 ms of it is ignored.
        set
        {
            if (!value)
            {
                lastDeactivationPopupCloseTimestamp = DateTimeOffset.Now;
            }

            if (value && lastDeactivationPopupCloseTimestamp.HasValue &&
                !(DateTimeOffset.Now - lastDeactivationPopupCloseTimestamp > TimeSpan.FromMilliseconds(150)))
            {
                // Prevent a reopen of the popup when the index has changed/has toggled exactly 150ms-> Selecting the same string effectively doesn't close and reopen the popup control
                return;
            }
            else
            {
                SetAndRaisePropertyChanged(ref isDeactivationPopupOpen, value);
            }
        }
    }

    public ICommand OpenDeactivatePopupCommand { get; }

    public ICommand DeactivateQuickTranslateCommand { get; }

    public IQuickTranslateReplaceViewModel QuickTranslateReplaceViewModel { get; }

    /// <summary>
    /// The order of steps matters. PossibleLanguages must exist before the recently used list and
    /// the last target are resolved, because both search it. Commands and targetLanguage must be
    /// set before StartFirstTranslation, which the main scheduler runs after the constructor has
    /// returned.
    /// </summary>
    public QuickTranslateViewModel(
        ContextualPopupRequest request,
        ICurrentTextsViewModel currentTextsViewModel,
        ICulturesViewModel culturesViewModel,
        ITextTranslatorViewModel textTranslatorViewModel,
        ICultures cultures,
        ICurrentCultureInfo currentCultureInfo,
        IInstancePreferencesHandling instancePreferencesHandling,
        Func<CultureViewModel, IQuickTranslateLanguageViewModel> languageViewModelFactory,
        IHaveMainScheduler haveMainScheduler,
        IClipboardWriter clipboardWriter,
        Func<int, IntPtr, string, QuickTranslateShortcutText> shortcutTextFactory,
        Func<ShortcutText, ITextTransformationRequest> textTransformationRequestFactory,
        ITranslationRequestHandler translationRequestHandler,
        ITextTranslatorBridge textTranslatorBridge,
        IDisplayMainWindow displayMainWindow,
        ILogger logger,
        IDialogConfigurationHandling dialogConfigurationHandling,
        ICurrentUserFeatures currentUserFeatures,
        ICurrentUser currentUser,
        IDisplayExternalSites displayExternalSites,
        IDisplaySignUpView displaySignUpView,
        IDisplayOidcLogin displayOidcLogin,
        IHardBlockChecker hardBlockChecker,
        ICurrentIdentity currentIdentity,
        IToolingServiceFactory toolingServiceFactory,
        IQuickTranslateTrackerFactory quickTranslateTrackerFactory,
        IQuickTranslateReplaceViewModelFactory quickTranslateReplaceViewModelFactory,
        IStaticExperiment<IPt609> pt609 )

    {
        this.request = request;
        CurrentTextsViewModel = currentTextsViewModel;

        this.instancePreferencesHandling = instancePreferencesHandling;
        this.cultures = cultures;
        this.culturesViewModel = culturesViewModel;
        this.logger = logger;
        this.dialogConfigurationHandling = dialogConfigurationHandling;
        this.haveMainScheduler = haveMainScheduler;
        this.shortcutTextFactory = shortcutTextFactory;
        this.textTransformationRequestFactory = textTransformationRequestFactory;
        this.translationRequestHandler = translationRequestHandler;
        this.textTranslatorBridge = textTranslatorBridge;
        this.displayMainWindow = displayMainWindow;
        this.clipboardWriter = clipboardWriter;
        this.textTranslatorViewModel = textTranslatorViewModel;
        this.currentCultureInfo = currentCultureInfo;
        this.currentUserFeatures = currentUserFeatures;
        this.currentUser = currentUser;
        this.hardBlockChecker = hardBlockChecker;
        this.currentIdentity = currentIdentity;

        this.toolingService = toolingServiceFactory.Create(pt609.Value.ToolingService, pt609.Value.ToolingService);
        this.tracker = quickTranslateTrackerFactory.Create(request);
        // The replace view model gets this instance and the same tracker, so its statistics share
        // one tracker with this popup.
        this.QuickTranslateReplaceViewModel = quickTranslateReplaceViewModelFactory.Create(request, this, this.tracker);

        // Ties the subject's lifetime to compositeDisposable, so Dispose completes it together
        // with all subscriptions.
        this.closeSubject.DisposeLaterBy(this.compositeDisposable);

        // Stays Preparing until the scheduled first run sets SourceLanguage, or Error on an
        // involuntary logout.
        QuickTranslationState = QuickTranslationState.Preparing;

        // The fallback PossibleLanguages[0] below requires at least one supported quick-translate
        // language.
        PossibleLanguages = this.culturesViewModel
            .SupportedQuickTranslateLanguages
            .OrderBy(vm => vm.DisplayName)
            .Select( languageViewModelFactory )
            .ToArray();
        LoadRecentlyUsedTargetLanguages();

        OpenTargetLanguagePopupCommand = new SimpleCommand(() => this.OpenTargetLanguagePopup(QuickTranslateTrigger.MouseClick));
        SelectTargetLanguageCommand = new SimpleCommand<IQuickTranslateLanguageViewModel>(vm =>
        {
            // Recorded before the assignment so the statistic carries both the previous target and
            // the newly chosen one.
            tracker.RecordStatistic(QuickTranslateStatistic.Action.TargetLanguageChanged, this.TargetLanguage.CultureInfo, QuickTranslationState, vm.CultureInfo, null, QuickTranslationError.Unspecified, QuickTranslateTrigger.Unspecified, QuickTranslateCloseReason.Unspecified);
            this.CloseTargetLanguagePopup();
            this.TargetLanguage = vm;
            // Moves the choice to the front of the recent list and persists both that list and the
            // last target before the new run is scheduled.
            this.AddRecentlyUsedTargetLanguage(vm);
            // The scheduled run cancels any translation in progress, then reads the cache or
            // translates for the new target.
            this.ScheduleNextTranslate();
        });
        RetryTranslationCommand = new SimpleCommand(ScheduleNextTranslate);
        // In replace onboarding mode the command cannot execute, so the deactivation popup cannot
        // be opened.
        OpenDeactivatePopupCommand = new SimpleCommand(() => IsQuickTranslateDeactivationPopupOpen = true, () => request.OpenType != ContextualPopupOpenType.ReplaceWithQuickTranslation);
        DeactivateQuickTranslateCommand = new SimpleAsyncCommand(async () =>
        {
            IsQuickTranslateDeactivationPopupOpen = false;
            // Turns off the shortcut preference. Both the disable and the open statistics are
            // recorded before the close, because CloseWindow records a close statistic of its own.
            instancePreferencesHandling.UseQuickTranslateOnShortcut = false;
            tracker.RecordStatistic(QuickTranslateStatistic.Action.QuickTranslateDisabled, TargetLanguage.CultureInfo, QuickTranslationState, null, null, QuickTranslationError.Unspecified, QuickTranslateTrigger.Unspecified, QuickTranslateCloseReason.Unspecified);
            tracker.RecordStatistic(QuickTranslateStatistic.Action.DeepLOpened, TargetLanguage.CultureInfo, QuickTranslationState, null, null, QuickTranslationError.Unspecified, QuickTranslateTrigger.Unspecified, QuickTranslateCloseReason.Unspecified);
            this.CloseWindow(QuickTranslateCloseReason.QuickTranslateDeactivated);
            // Runs after CloseWindow has signalled ObserveClose, so the text reaches the main
            // window after the popup has been asked to close.
            await this.SendToWebViewAsync();
        });
        CopyTranslationCommand = new SimpleAsyncCommand(async () =>
        {
            await this.CopyToClipboardAsync(QuickTranslateTrigger.MouseClick);
        }, () => request.OpenType != ContextualPopupOpenType.ReplaceWithQuickTranslation);
        OpenDeepLCommand = new SimpleAsyncCommand(async () =>
        {
            await this.OpenDeepLAppAsync(QuickTranslateTrigger.MouseClick);
        }, () => request.OpenType != ContextualPopupOpenType.ReplaceWithQuickTranslation);

        ShowSignUpCommand = new SimpleCommand(() =>
        {
            this.CloseWindow(QuickTranslateCloseReason.SignUp);
            this.ShowMainWindow();
            // The sign-up view opens on top of the main window, which is shown first.
            displaySignUpView.Show(UtmCampaign.QuickTranslate.ToParameterString());
        });
        ShowTryProCommand = new SimpleCommand(() =>
        {
            this.CloseWindow(QuickTranslateCloseReason.TryPro);
            displayExternalSites.ShowProSite(UtmCampaign.QuickTranslatePremium, ViewOpenedKind.ExternalBrowser);
        });
        ShowLoginCommand = new SimpleCommand(() =>
        {
            this.CloseWindow(QuickTranslateCloseReason.Login);
            displayOidcLogin.ShowWithMainWindow(MainWindowPage.Account);
        });
        AcceptInvoluntaryLogoutCommand = new SimpleCommand(() =>
        {
            // After the logout reason is approved, state and error are reset and the first run
            // starts again; that run checks the access token once more before translating.
            currentIdentity.ApproveInvoluntarilyLogoutReason();
            QuickTranslationState = QuickTranslationState.Preparing;
            QuickTranslationError = QuickTranslationError.Unspecified;
            this.StartFirstTranslation();
        });

        RecentlyUsedLanguages.ObserveCollectionChanges().Subscribe(_ => RaisePropertyChanged(nameof(HasRecentlyUsedLanguages))).DisposeLaterBy(compositeDisposable);
        // Assigns the backing field without the setter, because there is no previous selection to
        // clear. LoadLastTargetLanguage returns null only when none of its fallbacks matches an
        // element of PossibleLanguages.
        targetLanguage = LoadLastTargetLanguage() ?? PossibleLanguages[0];
        targetLanguage.IsSelected = true;
        UpdateSelectedTargetLanguageSpeechText();
        // StartWith raises the user-type properties once immediately, and ObserveOn keeps every
        // later PropertyChanged on the main scheduler.
        this.currentUser.ObserveUserChangesAndRenews.StartWith(currentUser.User).ObserveOn(haveMainScheduler.MainScheduler).Subscribe(_ =>
        {
            RaisePropertyChanged(nameof(IsAnonymousUser));
            RaisePropertyChanged(nameof(IsFreeUser));
        }).DisposeLaterBy(compositeDisposable);
        // Starts with the current features so MaxTextLength is raised once at construction and
        // again on each change.
        this.currentUserFeatures.ObserveUserFeatureChanges
            .StartWith(this.currentUserFeatures.UserFeatures)
            .ObserveOn(this.haveMainScheduler.MainScheduler)
            .Subscribe(_ => this.RaisePropertyChanged(nameof(this.MaxTextLength))).DisposeLaterBy(this.compositeDisposable);

        // Only InvoluntaryLogoutMessage is refreshed when the localized texts change.
        currentTextsViewModel
            .ObserveProperty(nameof(ICurrentTextsViewModel.CurrentTexts))
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ =>
            {
                RaisePropertyChanged(nameof(InvoluntaryLogoutMessage));
            }).DisposeLaterBy(compositeDisposable);


        // A missing coordinate in the request places the window at 0.
        WindowLeft = request.X ?? default;
        WindowTop = request.Y ?? default;

        this.StartFirstTranslation();
    }

    /// <summary>
    /// Schedules the first run on the main scheduler. It checks for an involuntary logout, detects
    /// the source language to choose a target, then translates under a token source that this run
    /// owns.
    /// </summary>
    private void StartFirstTranslation()
    {
        haveMainScheduler.MainScheduler.ScheduleAsync(async () =>
        {
            // Checked before anything is sent. On an involuntary logout the run sets the error
            // state and returns without creating a token source, so AcceptInvoluntaryLogoutCommand
            // can start over cleanly.
            if (this.currentIdentity.GetAccessTokenWithoutRefresh().IsInvoluntarilyLogout())
            {
                QuickTranslationState = QuickTranslationState.Error;
                QuickTranslationError = QuickTranslationError.InvoluntaryLogout;
                tracker.RecordStatistic(QuickTranslateStatistic.Action.InvoluntaryLogout, TargetLanguage.CultureInfo, QuickTranslationState, null, null, QuickTranslationError.Unspecified, QuickTranslateTrigger.Unspecified, QuickTranslateCloseReason.Unspecified);
                return;
            }

            CancellationTokenSource? cancellationTokenSource = null;
            try
            {
                // Cancels and disposes any earlier run's source before this run installs its own.
                this.CancelTranslation();
                this.runningCancellationTokenSource = cancellationTokenSource = new CancellationTokenSource();
                CancellationToken cancellationToken = cancellationTokenSource.Token;
                // Returns null when detection failed; DetermineFirstTargetLanguageAsync has
                // already handled the exception, so no translation is attempted.
                var firstTargetLanguage = await this.DetermineFirstTargetLanguageAsync(cancellationToken);
                cancellationToken.ThrowIfCancellationRequested();

                if (firstTargetLanguage is not null)
                {
                    // When the chosen culture has no entry in PossibleLanguages, for example a
                    // fallback culture that is not supported, the current target is kept and
                    // translated instead.
                    TargetLanguage = this.FindLanguageViewModel(firstTargetLanguage) ?? TargetLanguage;
                    await this.TranslateAsync(cancellationToken);
                    cancellationToken.ThrowIfCancellationRequested();
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                this.logger.Error("Could not first translate in quick translate: {Exception}", ex);
            }
            finally
            {
                // A newer run may have replaced the source already; only this run's own is cleared.
                if (this.runningCancellationTokenSource == cancellationTokenSource)
                {
                    this.runningCancellationTokenSource = null;
                }
                cancellationTokenSource?.Dispose();
            }
        });
    }


    public async Task OpenDeepLAppAsync( QuickTranslateTrigger trigger )
    {
        tracker.RecordStatistic(QuickTranslateStatistic.Action.DeepLOpened, TargetLanguage.CultureInfo, QuickTranslationState, null, null, QuickTranslationError.Unspecified, trigger, QuickTranslateCloseReason.Unspecified);
        this.CloseWindow(QuickTranslateCloseReason.DeepLAppOpened);
        await this.SendToWebViewAsync();
    }



    /// <summary>
    /// Resolves the stored code, or the current culture when the code does not resolve, then tries
    /// in turn that culture, the current culture, English (GB) and the first supported language,
    /// and returns the first one found in PossibleLanguages.
    /// </summary>
    private IQuickTranslateLanguageViewModel? LoadLastTargetLanguage()
    {
        var lastTargetLanguage = this.cultures.TryResolveLanguageCode(this.instancePreferencesHandling.QuickTranslateLastTargetLanguage, out var cultureInfo)
            ? cultureInfo
            : this.currentCultureInfo.CurrentCulture;

        return this.FindLanguageViewModel(lastTargetLanguage)
               ?? this.FindLanguageViewModel(this.currentCultureInfo.CurrentCulture)
               ?? this.FindLanguageViewModel(CultureInfos.EnglishGb)
               ?? this.FindLanguageViewModel(this.culturesViewModel.SupportedQuickTranslateLanguages[0].CultureInfo);
    }

    /// <summary>
    /// Reads at most three stored codes in their stored order; codes that do not resolve or are not
    /// in PossibleLanguages are skipped, so the list can end up with fewer than three entries.
    /// </summary>
    private void LoadRecentlyUsedTargetLanguages()
    {
        foreach (var recentlyUsedTargetLanguage in this.instancePreferencesHandling.RecentlyUsedQuickTranslateTargetLanguages.Take(maxRecentlyUsedLanguages))
        {
            if (!this.cultures.TryResolveLanguageCode(recentlyUsedTargetLanguage, out var cultureInfo))
            {
                continue;
            }

            var languageViewModel = this.FindLanguageViewModel(cultureInfo);
            if (languageViewModel is not null)
            {
                this.RecentlyUsedLanguages.Add(languageViewModel);
            }
        }
    }

    /// <summary>
    /// Moves the choice to the front and trims the tail. Example: [fr, de, es] plus de gives [de,
    /// fr, es]; adding it then gives [it, de, fr, es], which is trimmed to [it, de, fr].
    /// </summary>
    private void AddRecentlyUsedTargetLanguage( IQuickTranslateLanguageViewModel vm )
    {
        if (this.RecentlyUsedLanguages.Contains(vm))
        {
            this.RecentlyUsedLanguages.Remove(vm);
        }
        this.RecentlyUsedLanguages.Insert(0, vm);

        if (this.RecentlyUsedLanguages.Count > maxRecentlyUsedLanguages)
        {
            this.RecentlyUsedLanguages.RemoveAt(this.RecentlyUsedLanguages.Count - 1);
        }

        // Stored as culture names, which LoadRecentlyUsedTargetLanguages later resolves with
        // TryResolveLanguageCode.
        this.instancePreferencesHandling.RecentlyUsedQuickTranslateTargetLanguages = this.RecentlyUsedLanguages.Select(language => language.CultureInfo.Name).ToArray();
        this.instancePreferencesHandling.QuickTranslateLastTargetLanguage = vm.CultureInfo.Name;
    }

    /// <summary>
    /// CultureInfo.Equals compares whole cultures, so en-US does not match an en-GB entry; returns
    /// null when nothing matches.
    /// </summary>
    private IQuickTranslateLanguageViewModel? FindLanguageViewModel( CultureInfo cultureInfo )
    {
        return this.PossibleLanguages.FirstOrDefault(possibleLanguage => possibleLanguage.CultureInfo.Equals(cultureInfo));
    }

    /// <summary>
    /// Wraps the text with the source process id and window handle from the request, so the request
    /// handler receives the popup's origin together with the text.
    /// </summary>
    private ITextTransformationRequest CreateTranslationRequest( string text )
    {
        var shortcutText = this.shortcutTextFactory( request.SourceProcessId, request.SourceApplicationWindowHandle, text );
        return this.textTransformationRequestFactory(shortcutText);
    }

    public void OpenTargetLanguagePopup( QuickTranslateTrigger trigger )
    {
        // The statistic is recorded even when the debounce in IsTargetLanguagePopupOpen drops this
        // open.
        tracker.RecordStatistic(QuickTranslateStatistic.Action.TargetLanguageDropDownPressed, TargetLanguage.CultureInfo, QuickTranslationState, null, null, QuickTranslationError.Unspecified, trigger, QuickTranslateCloseReason.Unspecified);
        IsTargetLanguagePopupOpen = true;
    }

    public void CloseTargetLanguagePopup()
    {
        IsTargetLanguagePopupOpen = false;
    }

    /// <summary>
    /// Unlike StartFirstTranslation, this run does no source-language detection and no logout
    /// check; it cancels the earlier run and translates for the current TargetLanguage.
    /// TranslateAsync handles its own exceptions, including cancellation.
    /// </summary>
    private void ScheduleNextTranslate()
    {
        this.haveMainScheduler.MainScheduler.ScheduleAsync(async () =>
        {
            this.CancelTranslation();
            var cancellationTokenSource = new CancellationTokenSource();
            try
            {
                this.runningCancellationTokenSource = cancellationTokenSource;
                await this.TranslateAsync(cancellationTokenSource.Token);
            }
            catch (Exception ex)
            {
                this.logger.Error("Could not next translate in quick translate: {Exception}", ex);
            }
            finally
            {
                // A newer run may have replaced the source already; only this run's own is cleared.
                if (this.runningCancellationTokenSource == cancellationTokenSource)
                {
                    this.runningCancellationTokenSource = null;
                }
                cancellationTokenSource.Dispose();
            }
        });
    }

    /// <summary>
    /// Chooses the first target that differs from the detected source language, comparing
    /// two-letter codes so en-US and en-GB count as the same. The order is the current target, the
    /// first recent entry, the second recent entry, the current culture, and finally German for
    /// English sources or English (GB) for any other. Example: target de, source de, recent [de,
    /// it] gives it.
    /// </summary>
    private async Task<CultureInfo?> DetermineFirstTargetLanguageAsync( CancellationToken cancellationToken )
    {
        try
        {
            QuickTranslationState = QuickTranslationState.SourceLanguage;

            cancellationToken.ThrowIfCancellationRequested();

            // Detection sends the source text and the current target, read from the backing field,
            // which holds the same value as TargetLanguage.
            var sourceLanguage = await this.toolingService.DetectLanguageAsync(new TextTranslationRequest(this.request.SourceText, this.targetLanguage.CultureInfo), cancellationToken);

            if (!sourceLanguage.TwoLetterISOLanguageName.Equals(this.TargetLanguage.CultureInfo.TwoLetterISOLanguageName))
            {
                return this.TargetLanguage.CultureInfo;
            }

            var recentlyUsedLanguageByPriority = this.HasRecentlyUsedLanguages ? this.RecentlyUsedLanguages[0].CultureInfo : null;
            if (recentlyUsedLanguageByPriority is not null && !recentlyUsedLanguageByPriority.TwoLetterISOLanguageName.Equals(sourceLanguage.TwoLetterISOLanguageName))
            {
                return recentlyUsedLanguageByPriority;
            }

            recentlyUsedLanguageByPriority = this.RecentlyUsedLanguages.Count > 1 ? this.RecentlyUsedLanguages[1].CultureInfo : null;
            if (recentlyUsedLanguageByPriority is not null && !recentlyUsedLanguageByPriority.TwoLetterISOLanguageName.Equals(sourceLanguage.TwoLetterISOLanguageName))
            {
                return recentlyUsedLanguageByPriority;
            }

            if (!this.currentCultureInfo.CurrentCulture.TwoLetterISOLanguageName.Equals(sourceLanguage.TwoLetterISOLanguageName))
            {
                return this.currentCultureInfo.CurrentCulture;
            }

            // SourceLanguageFinished is set only on this last fallback; the earlier returns leave
            // the state at SourceLanguage until TranslateAsync changes it.
            QuickTranslationState = QuickTranslationState.SourceLanguageFinished;
            return sourceLanguage.TwoLetterISOLanguageName.Equals("en") ? CultureInfos.German : CultureInfos.EnglishGb;
        }
        catch (Exception exception)
        {
            // Cancellation and failures are reported through HandleException, and the method
            // returns null, which makes the caller skip the translation.
            HandleException(exception);
        }

        return null;
    }

    /// <summary>
    /// Clears the previous result and enters Translating, then serves the current target from the
    /// cache or runs the hard-block check and the service call. The result is cached and displayed
    /// unless the run was cancelled, and the loading indicator is always switched off at the end.
    /// </summary>
    private async Task TranslateAsync( CancellationToken cancellationToken)
    {
        IDisposable? loadingIndicatorTimer = null;
        try
        {
            this.LastTextTranslationResult = null;
            QuickTranslationState = QuickTranslationState.Translating;
            QuickTranslationError = QuickTranslationError.Unspecified;
            // Recorded for cache hits as well as for real service calls.
            tracker.RecordStatistic(QuickTranslateStatistic.Action.TranslationRequested, TargetLanguage.CultureInfo, QuickTranslationState, null, null, QuickTranslationError.Unspecified, QuickTranslateTrigger.Unspecified, QuickTranslateCloseReason.Unspecified);

            cancellationToken.ThrowIfCancellationRequested();

            // The finally block below disposes this subscription, so a timer that has not fired
            // by then never turns the indicator on.
            loadingIndicatorTimer = Observable
                .Timer(loadingIndicatorDelay)
                .ObserveOn(haveMainScheduler.MainScheduler)
                .Subscribe( _ => ShowTranslatingIndicator = true );

            // A run cancelled before this point does no lookup, block check or network call.
            cancellationToken.ThrowIfCancellationRequested();

            // The target is taken once: a language chosen while the call below is awaited must
            // not become the key of this result.
            var targetLanguage = TargetLanguage.CultureInfo;
            // A cache hit skips both the hard-block check and the service call.
            if (!this.cachedTranslations.TryGetValue(targetLanguage, out var result))
            {
                // A blocked text is not translated: the main window opens on the translate page,
                // the popup closes, and the finally block still resets the indicator.
                if (await this.hardBlockChecker.IsRequestHardBlockedAsync(this.request.SourceText))
                {
                    tracker.RecordStatistic(QuickTranslateStatistic.Action.HardBlocked, TargetLanguage.CultureInfo, QuickTranslationState, null, null, QuickTranslationError.Unspecified, QuickTranslateTrigger.Unspecified, QuickTranslateCloseReason.Unspecified);
                    this.displayMainWindow.DisplayWindow(MainWindowPage.Translate);
                    this.CloseWindow(QuickTranslateCloseReason.HardBlock);
                    return;
                }

                result = await this.toolingService.TranslateAsync(new TextTranslationRequest(this.request.SourceText, targetLanguage), cancellationToken).ConfigureAwait(false);
                // Stored under the culture captured before the await, even if the run is cancelled
                // right after, so a later switch back to this target reuses the result.
                this.cachedTranslations[targetLanguage] = result;
            }

            // A result that arrives after cancellation stays in the cache but is not shown.
            cancellationToken.ThrowIfCancellationRequested();

            this.LastTextTranslationResult = result;
            Translation = result.TargetText;
            QuickTranslationState = QuickTranslationState.TranslationFinished;
            tracker.RecordStatistic(QuickTranslateStatistic.Action.TranslationFinished, TargetLanguage.CultureInfo, QuickTranslationState, null, null, QuickTranslationError.Unspecified, QuickTranslateTrigger.Unspecified, QuickTranslateCloseReason.Unspecified);
        }
        catch ( Exception exception )
        {
            HandleException(exception);
        }
        finally
        {
            loadingIndicatorTimer?.Dispose();
            ShowTranslatingIndicator = false;
        }
    }

    /// <summary>
    /// Cancellation records a canceled statistic and closes the popup only when no translation has
    /// been shown yet; an earlier result stays visible. Any other exception sets Error, maps the
    /// exception to an error kind and records it.
    /// </summary>
    private void HandleException( Exception ex)
    {
        if (ex is OperationCanceledException)
        {
            tracker.RecordStatistic(QuickTranslateStatistic.Action.TranslationCanceled, TargetLanguage.CultureInfo, QuickTranslationState, null, null, QuickTranslationError, QuickTranslateTrigger.Unspecified, QuickTranslateCloseReason.Unspecified);

            if (string.IsNullOrEmpty(Translation))
            {
                this.CloseWindow(QuickTranslateCloseReason.UserClickedXButton);
            }
        }
        else
        {
            this.logger.Warning("Exception during quick translate use: {Exception}", ex);
            QuickTranslationState = QuickTranslationState.Error;
            // Only TextTooLongException and UsageLimitReachedException get their own error kinds;
            // every other exception becomes Generic.
            QuickTranslationError = ex switch
            {
                TextTooLongException => QuickTranslationError.TextTooLong,
                UsageLimitReachedException => QuickTranslationError.UsageLimitReached,
                _ => QuickTranslationError.Generic,
            };
            // A text-too-long error gets an extra statistic that separates anonymous, free and
            // paid users before the general error statistic is recorded.
            if (QuickTranslationError == QuickTranslationError.TextTooLong)
            {
                var user = this.currentUser.User;
                tracker.RecordStatistic(
                    user.IsAnonymous
                        ? QuickTranslateStatistic.Action.TooLongTextErrorAnonymousUser
                        : user.IsFreeAccount
                            ? QuickTranslateStatistic.Action.TooLongTextErrorFreeUser
                            : QuickTranslateStatistic.Action.TooLongTextErrorProUser,
                    TargetLanguage.CultureInfo,
                    QuickTranslationState,
                    null,
                    null,
                    QuickTranslationError,
                    QuickTranslateTrigger.Unspecified,
                    QuickTranslateCloseReason.Unspecified);
            }
            tracker.RecordStatistic(QuickTranslateStatistic.Action.TranslationError, TargetLanguage.CultureInfo, QuickTranslationState, null, null, QuickTranslationError, QuickTranslateTrigger.Unspecified, QuickTranslateCloseReason.Unspecified);
        }
    }

    /// <summary>
    /// Cancels and releases the current run's source. The owning run may already have disposed it,
    /// which makes Cancel throw ObjectDisposedException, and that exception is ignored. Clearing
    /// the field makes the run's own finally block skip its reset.
    /// </summary>
    public void CancelTranslation()
    {
        try
        {
            this.runningCancellationTokenSource?.Cancel();
        }
        catch (ObjectDisposedException)
        {
        }
        this.runningCancellationTokenSource?.Dispose();
        this.runningCancellationTokenSource = null;
    }

    public async Task CopyToClipboardAsync(QuickTranslateTrigger trigger)
    {
        try
        {
            // The popup closes with TextCopied only when the writer reports success; otherwise it
            // stays open. Exceptions are logged and the popup also stays open.
            if (await this.clipboardWriter.WriteTextToClipboardAsync(this.Translation, true))
            {
                tracker.RecordStatistic(QuickTranslateStatistic.Action.TextCopied, TargetLanguage.CultureInfo, QuickTranslationState, null, null, QuickTranslationError.Unspecified, trigger, QuickTranslateCloseReason.Unspecified);
                this.CloseWindow(QuickTranslateCloseReason.TextCopied);
            }
        }
        catch (Exception ex)
        {
            this.logger.Error("Could not copy to clipboard: {Exception}", ex);
        }
    }

    /// <summary>
    /// Sends the source text to the main window. A finished result whose source and target
    /// languages differ first has its language pair applied there, and after a 200 ms wait the
    /// request handler takes the text and the source field gets focus.
    /// </summary>
    private async Task SendToWebViewAsync()
    {
        ITextTransformationRequest translationRequest = this.CreateTranslationRequest(this.request.SourceText);
        // Example: a German source translated to en-GB applies the state; an English source with
        // an en-GB target has the same two-letter code on both sides and skips it.
        if (this.QuickTranslationState is QuickTranslationState.TranslationFinished && this.LastTextTranslationResult is not null && !this.LastTextTranslationResult.SourceLanguage.TwoLetterISOLanguageName.Equals(this.LastTextTranslationResult.TargetLanguage.TwoLetterISOLanguageName))
        {
            this.ShowMainWindow();
            await this.textTranslatorBridge.ApplyTranslatorStateAsync(new TranslatorState(this.LastTextTranslationResult.SourceLanguage, TargetLanguage.CultureInfo, this.request.SourceText));
            await Task.Delay(200);
        }

        await this.translationRequestHandler.HandleRequestAsync(translationRequest, TranslateRequestSource.QuickTranslate);
        this.textTranslatorViewModel.FocusOnSourceText();
    }

    private void ShowMainWindow()
    {
        this.displayMainWindow.DisplayWindow(MainWindowPage.Translate);
    }

    /// <summary>
    /// The close statistic is recorded on every call, and the close signal is sent only while the
    /// subject is not yet disposed.
    /// </summary>
    public void CloseWindow(QuickTranslateCloseReason closeReason)
    {
        this.SendCloseStatistic(closeReason);

        if (!this.closeSubject.IsDisposed)
        {
            this.closeSubject.OnNextUnit();
        }
    }

    /// <summary>
    /// Records FormClosed with the given reason and the current target, state and trigger values.
    /// </summary>
    public void SendCloseStatistic( QuickTranslateCloseReason closeReason )
    {
        tracker.RecordStatistic(QuickTranslateStatistic.Action.FormClosed, TargetLanguage.CultureInfo, QuickTranslationState, null, null, QuickTranslationError.Unspecified, QuickTranslateTrigger.Unspecified, closeReason);
    }

    /// <summary>
    /// Records the feature usage and the opened statistic; this class does not call it itself.
    /// </summary>
    public void OnShow()
    {
        tracker.RecordFeatureUsage(Features.QuickTranslateOpened);
        tracker.RecordStatistic(QuickTranslateStatistic.Action.FormOpened, TargetLanguage.CultureInfo, QuickTranslationState, null, null, QuickTranslationError.Unspecified, QuickTranslateTrigger.Unspecified, QuickTranslateCloseReason.Unspecified);
    }

    /// <summary>
    /// Fills the "{0}" placeholder of the localized template with the target's display name; it
    /// runs in the constructor and whenever TargetLanguage changes.
    /// </summary>
    private void UpdateSelectedTargetLanguageSpeechText()
    {
        this.SelectedTargetLanguageSpeechText = this.CurrentTextsViewModel.CurrentTexts.speech_documents_chooseTargetLanguage
                                                                            .Replace("{0}", this.TargetLanguage.DisplayName);
    }

    /// <summary>
    /// Cancels any running translation first, then disposes the subscriptions and the close subject
    /// held by compositeDisposable.
    /// </summary>
    public void Dispose()
    {
        CancelTranslation();
        this.compositeDisposable.Dispose();
    }
}
