/*
 * Pastes the quick translate result back into the application the text came from. A request is
 * built from the popup's source process id, window handle and the translation, and it goes to
 * ITextPaster together with the target language. On success a Replace statistic is recorded and
 * the quick translate window closes. On failure ReplaceNotPossible is recorded, the window is
 * asked to refocus, and a five-second notification appears. The paste state moves through
 * Preparing and Pasting to Finished, NotPossible or Error, and each change is raised to the view.
 */
using DeepL.Models.Browser;
using DeepL.Models.FeatureUsageHistory;
using DeepL.Models.Statistics.Domain;
using DeepL.Models.Translator;
using DeepL.Utilities.Events;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.ContextualPopup.Display;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.Notifications;
using DeepL.ViewModels.QuickTranslate.Statistics;
using MrMeeseeks.ResXToViewModelGenerator;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DeepL.ViewModels.QuickTranslate.Replace;

internal class QuickTranslateReplaceViewModel : ViewModelBase, IQuickTranslateReplaceViewModel
{
    private readonly ContextualPopupRequest request;
    private readonly IQuickTranslateViewModel quickTranslateViewModel;
    private readonly IQuickTranslateTracker tracker;
    private readonly ILogger logger;
    private readonly IEventPublisher eventPublisher;
    private readonly ICurrentTextsViewModel currentTextsViewModel;
    private readonly ITextPaster textPaster;
    /// <summary>
    /// Builds the shortcut text describing the target window from a process id, a window handle and
    /// the text; its result feeds textTransformationRequestFactory.
    /// </summary>
    private readonly Func<int, IntPtr, string, QuickTranslateShortcutText> shortcutTextFactory;
    private readonly Func<ShortcutText, ITextTransformationRequest> textTransformationRequestFactory;
    /// <summary>
    /// Emits when the window should take focus again; exposed read-only as ObserveFocus.
    /// </summary>
    private readonly Subject<Unit> focusSubject = new();
    private QuickTranslationPasteState quickTranslationPasteState;

    public QuickTranslateReplaceViewModel(
        ContextualPopupRequest request,
        IQuickTranslateViewModel quickTranslateViewModel,
        IQuickTranslateTracker quickTranslateTracker,
        ILogger logger,
        IEventPublisher eventPublisher,
        ICurrentTextsViewModel currentTextsViewModel,
        ITextPaster textPaster,
        Func<int, IntPtr, string, QuickTranslateShortcutText> shortcutTextFactory,
        Func<ShortcutText, ITextTransformationRequest> textTransformationRequestFactory)
    {
        this.request = request;
        this.quickTranslateViewModel = quickTranslateViewModel;
        this.tracker = quickTranslateTracker;
        this.logger = logger;
        this.eventPublisher = eventPublisher;
        this.currentTextsViewModel = currentTextsViewModel;
        this.textPaster = textPaster;
        this.shortcutTextFactory = shortcutTextFactory;
        this.textTransformationRequestFactory = textTransformationRequestFactory;
        this.ReplaceSourceTextCommand = new SimpleAsyncCommand(async () => await this.ReplaceSourceTextAsync(QuickTranslateTrigger.MouseClick));
    }

    public IObservable<Unit> ObserveFocus => this.focusSubject.AsObservable();

    public ICommand ReplaceSourceTextCommand { get; }

    public QuickTranslationPasteState QuickTranslationPasteState
    {
        get => this.quickTranslationPasteState;
        // Goes through SetAndRaisePropertyChanged so the bound view sees each step of the paste.
        private set => this.SetAndRaisePropertyChanged(ref this.quickTranslationPasteState, value);
    }

    public async Task ReplaceSourceTextAsync(QuickTranslateTrigger trigger)
    {
        // Feature usage is recorded before any work is done, so it counts even when pasting later
        // fails or throws.
        this.tracker.RecordFeatureUsage(Features.QuickTranslateReplace);
        this.QuickTranslationPasteState = QuickTranslationPasteState.Preparing;
        // Built outside the try block, so an exception from either factory propagates to the
        // caller and the state stays Preparing instead of becoming Error.
        var translationRequest = this.CreateTranslationRequest(this.quickTranslateViewModel.Translation);
        this.QuickTranslationPasteState = QuickTranslationPasteState.Pasting;

        try
        {
            // Sent before the paste attempt and carries the trigger; the outcome statistics below
            // use the default trigger.
            this.tracker.RecordStatistic(QuickTranslateStatistic.Action.ReplaceRequested, this.quickTranslateViewModel.TargetLanguage.CultureInfo, this.quickTranslateViewModel.QuickTranslationState, null, null, QuickTranslationError.Unspecified, trigger);

            var transformedText = new TransformedTextInfo(this.quickTranslateViewModel.Translation, this.quickTranslateViewModel.TargetLanguage.CultureInfo, TransformedTextInfo.Trigger.QuickTranslate, TransformedTextInfo.Selection.None);
            // A false result means NotPossible rather than an error; only an exception leads to
            // the Error state.
            var successfullyPasted = await this.textPaster.PasteAsync(transformedText, translationRequest);
            this.QuickTranslationPasteState = successfullyPasted
                ? QuickTranslationPasteState.Finished
                : QuickTranslationPasteState.NotPossible;

            if (successfullyPasted)
            {
                this.tracker.RecordStatistic(QuickTranslateStatistic.Action.Replace, this.quickTranslateViewModel.TargetLanguage.CultureInfo, this.quickTranslateViewModel.QuickTranslationState);
                // Closing is left to the main view model, which receives TextReplaced as the
                // reason.
                this.quickTranslateViewModel.CloseWindow(QuickTranslateCloseReason.TextReplaced);
            }
            else
            {
                this.tracker.RecordStatistic(QuickTranslateStatistic.Action.ReplaceNotPossible, this.quickTranslateViewModel.TargetLanguage.CultureInfo, this.quickTranslateViewModel.QuickTranslationState);
                // Unlike the success path, the window stays open and is brought back into focus.
                this.FocusWindow();
                this.eventPublisher.Publish(new Notifications.Notification(this.currentTextsViewModel.CurrentTexts.quickTranslate_replace_notEditable)
                {
                    Lifetime = TimeSpan.FromSeconds(5),
                });
            }
        }
        catch (Exception exception)
        {
            // The failure shows only through the log and the Error paste state; no statistic or
            // notification is sent.
            this.logger.Warning("Could not paste text from quick translate: {Exception}", exception);
            this.QuickTranslationPasteState = QuickTranslationPasteState.Error;
        }
    }

    /// <summary>
    /// Skips emitting once the subject is disposed, because OnNext on a disposed Rx subject throws
    /// ObjectDisposedException.
    /// </summary>
    private void FocusWindow()
    {
        if (!this.focusSubject.IsDisposed)
        {
            this.focusSubject.OnNextUnit();
        }
    }

    /// <summary>
    /// Wraps the text with the popup request's source process and window handle, then turns that
    /// into the request passed to PasteAsync.
    /// </summary>
    private ITextTransformationRequest CreateTranslationRequest(string text)
    {
        var windowInfo = this.shortcutTextFactory.Invoke(this.request.SourceProcessId, this.request.SourceApplicationWindowHandle, text);
        return this.textTransformationRequestFactory.Invoke(windowInfo);
    }
}
