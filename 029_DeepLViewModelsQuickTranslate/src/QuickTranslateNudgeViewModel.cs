/*
 * Backs the quick translate nudge: the close command pushes a Unit into a subject that outside
 * code reads through ObserveCloseSignals, showing the nudge sets a flag on the dialog
 * configuration, and a displayed statistic is published from the current target language and
 * request. The subject is registered with the composite disposable, so Dispose ends the close
 * signal stream along with anything else added there.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;
using DeepL.Utilities.DI;
using DeepL.Utilities.Events;
using MrMeeseeks.ResXToViewModelGenerator;
using DeepL.Utilities.Extensions;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.ContextualPopup.Display;
using DeepL.Models.OptionsHandling;
using DeepL.Models.Statistics.Domain;

namespace DeepL.ViewModels.QuickTranslate
{
    internal sealed class QuickTranslateNudgeViewModel : ViewModelBase, IQuickTranslateNudgeViewModel, IScopeInstance
    {
        private readonly IEventPublisher eventPublisher;
        private readonly IQuickTranslateViewModel quickTranslateViewModel;
        private readonly ContextualPopupRequest request;
        private readonly IDialogConfigurationHandling dialogConfigurationHandling;

        /// <summary>
        /// AsObservable hides the subject, so subscribers can listen for close signals but cannot
        /// push their own.
        /// </summary>
        public IObservable<Unit> ObserveCloseSignals => closeSignalSubject.AsObservable();

        public ICurrentTextsViewModel CurrentTextsViewModel { get; }
        public ICommand CloseNudgeCommand { get; }

        private readonly CompositeDisposable compositeDisposable = [];
        private readonly Subject<Unit> closeSignalSubject = new();

        public QuickTranslateNudgeViewModel(
            IQuickTranslateViewModel quickTranslateViewModel,
            ContextualPopupRequest request,
            ICurrentTextsViewModel currentTextsViewModel,
            IEventPublisher eventPublisher,
            IDialogConfigurationHandling dialogConfigurationHandling)
        {
            this.CurrentTextsViewModel = currentTextsViewModel;

            this.eventPublisher = eventPublisher;
            this.quickTranslateViewModel = quickTranslateViewModel;
            this.request = request;
            this.dialogConfigurationHandling = dialogConfigurationHandling;

            this.CloseNudgeCommand = new SimpleCommand(() =>
            {
                // OnNext on a disposed Subject throws ObjectDisposedException, so this check lets
                // the command run after Dispose without failing.
                if (!this.closeSignalSubject.IsDisposed)
                    this.closeSignalSubject.OnNextUnit();
            });

            this.closeSignalSubject.DisposeLaterBy(compositeDisposable);
        }

        public void OnNudgeShown()
        {
            // Only sets the configuration flag; sending the statistic is a separate call, so
            // callers choose whether and when each happens.
            this.dialogConfigurationHandling.HasQuickTranslateNudgeBeenShown = true;
        }

        public void SendNudgeShownStatistic()
        {
            this.SendStatistic(QuickTranslateStatistic.Action.NudgeDisplayed);
        }

        private void SendStatistic(
            QuickTranslateStatistic.Action action)
        {
            // The target language and source text length are always filled; when no translation
            // has run yet, LastTextTranslationResult is null and the null-conditional leaves
            // SourceLanguage and TargetTextLength null instead of throwing.
            this.eventPublisher.Publish(new QuickTranslateStatistic(
                action,
                quickTranslateViewModel.TargetLanguage.CultureInfo,
                request.SourceText.Length)
            {
                SourceLanguage = quickTranslateViewModel.LastTextTranslationResult?.SourceLanguage,
                SourceApp = request.SourceAppName,
                TargetTextLength = quickTranslateViewModel.LastTextTranslationResult?.TargetText.Length
            });
        }

        public void Dispose()
        {
            this.compositeDisposable.Dispose();
        }
    }
}
