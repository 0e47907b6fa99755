/*
 * Replaces text for the onboarding popup without touching another application. It publishes the
 * translation as an OnboardingReplaceText event and closes the window. The factory picks it when
 * the popup request's open type is Onboarding.
 */
using DeepL.Utilities.Events;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.Messages;
using DeepL.ViewModels.QuickTranslate.Statistics;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DeepL.ViewModels.QuickTranslate.Replace;

internal sealed class OnboardingQuickTranslateReplaceViewModel : IQuickTranslateReplaceViewModel
{
    private readonly IEventPublisher eventPublisher;
    private readonly IQuickTranslateViewModel quickTranslateViewModel;
    private readonly IQuickTranslateTracker quickTranslateTracker;
    private readonly Subject<Unit> focusSubject = new();

    public OnboardingQuickTranslateReplaceViewModel(
        IEventPublisher eventPublisher,
        IQuickTranslateViewModel quickTranslateViewModel,
        IQuickTranslateTracker quickTranslateTracker)
    {
        this.eventPublisher = eventPublisher;
        this.quickTranslateViewModel = quickTranslateViewModel;
        this.quickTranslateTracker = quickTranslateTracker;
        // A button click runs the same method as a keyboard request, tagged as a mouse click.
        this.ReplaceSourceTextCommand = new SimpleAsyncCommand(async () => await this.ReplaceSourceTextAsync(QuickTranslateTrigger.MouseClick));
    }

    public IObservable<Unit> ObserveFocus => this.focusSubject.AsObservable();
    public ICommand ReplaceSourceTextCommand { get; }
    public QuickTranslationPasteState QuickTranslationPasteState { get; private set; }

    /// <summary>
    /// Completes synchronously. It marks the paste as finished, records a Replace statistic with
    /// the current language and state, publishes the translation for the onboarding flow, and then
    /// closes the window with reason TextReplaced.
    /// </summary>
    public Task ReplaceSourceTextAsync(QuickTranslateTrigger trigger)
    {
        this.QuickTranslationPasteState = QuickTranslationPasteState.Finished;
        this.quickTranslateTracker.RecordStatistic(Models.Statistics.Domain.QuickTranslateStatistic.Action.Replace, this.quickTranslateViewModel.TargetLanguage.CultureInfo, this.quickTranslateViewModel.QuickTranslationState);
        this.eventPublisher.Publish(new OnboardingReplaceText(this.quickTranslateViewModel.Translation));
        this.quickTranslateViewModel.CloseWindow(QuickTranslateCloseReason.TextReplaced);
        return Task.CompletedTask;
    }
}
