/*
 * Builds and shows one quick-translate window for a single popup request, plus an optional nudge
 * window attached to it. The constructor hides the assistant view, creates the view model and its
 * window, and ties disposal of the owning scope to the window's Closed event. The nudge is created
 * only when the view model's ShowNudge is true. Show displays the main window first and the nudge
 * second, holding the main window open while the nudge appears.
 */
using System.Windows;
using DeepL.Utilities.DI;
using DeepL.ViewModels.Assistant.Display;
using DeepL.ViewModels.ContextualPopup.Display;
using DeepL.ViewModels.QuickTranslate;

namespace DeepL.Views.QuickTranslate;

internal class QuickTranslateDisplay : ITransientScopeRoot
{
    private readonly IDisplayAssistantView displayAssistantView;
    private readonly QuickTranslateView view;
    private readonly QuickTranslateNudgeView? nudgeView;
    private readonly IQuickTranslateViewModel quickTranslateViewModel;

    public QuickTranslateDisplay(
        ContextualPopupRequest quickTranslateRequest,
        Func<ContextualPopupRequest, IQuickTranslateViewModel> viewModelFactory,
        Func<IQuickTranslateViewModel, QuickTranslateView> viewFactory,
        Func<ContextualPopupRequest, IQuickTranslateViewModel, IQuickTranslateNudgeViewModel> nudgeViewModelFactory,
        Func<IQuickTranslateNudgeViewModel, QuickTranslateView, QuickTranslateNudgeView> nudgeViewFactory,
        IDisplayAssistantView displayAssistantView,
        IDisposable scopeRootDisposable)
    {
        this.displayAssistantView = displayAssistantView;
        this.displayAssistantView.Hide();

        this.quickTranslateViewModel = viewModelFactory.Invoke(quickTranslateRequest);
        this.view = viewFactory.Invoke(this.quickTranslateViewModel);
        // Closing the window disposes the scope that owns this display, which releases what was
        // resolved for it.
        this.view.Closed += (_, _) => scopeRootDisposable.Dispose();

        if (this.quickTranslateViewModel.ShowNudge)
        {
            IQuickTranslateNudgeViewModel nudgeViewModel =
                nudgeViewModelFactory.Invoke(quickTranslateRequest, this.quickTranslateViewModel);

            this.nudgeView = nudgeViewFactory.Invoke(nudgeViewModel, this.view);
        }
    }

    public void Show()
    {
        this.view.Show();
        this.quickTranslateViewModel.OnShow();

        if (this.nudgeView is not null)
        {
            try
            {
                // The nudge taking focus deactivates the main window, which would otherwise
                // trigger its lost-focus close. The finally block restores focus and re-enables
                // closing even if showing the nudge throws.
                this.view.SuppressClose = true;
                this.nudgeView.Show();
            }
            finally
            {
                this.view.ActivateWindow();
                this.view.SuppressClose = false;

                this.displayAssistantView.Hide();
            }
        }
    }
}
