/*
 * Chooses which replace view model a quick translate window gets, based on how the popup was
 * opened. Onboarding requests get the onboarding variant, which receives no request. Every other
 * open type gets the full pasting variant built with the request.
 */
using DeepL.ViewModels.ContextualPopup.Display;
using DeepL.ViewModels.QuickTranslate.Statistics;
using System;

namespace DeepL.ViewModels.QuickTranslate.Replace;

internal class QuickTranslateReplaceViewModelFactory : IQuickTranslateReplaceViewModelFactory
{
    private readonly Func<ContextualPopupRequest, IQuickTranslateViewModel, IQuickTranslateTracker, QuickTranslateReplaceViewModel> replaceViewModelFactory;
    private readonly Func<IQuickTranslateViewModel, IQuickTranslateTracker, OnboardingQuickTranslateReplaceViewModel> onboardingQuickTranslateReplaceViewModelFactory;

    public QuickTranslateReplaceViewModelFactory(
        Func<ContextualPopupRequest, IQuickTranslateViewModel, IQuickTranslateTracker, QuickTranslateReplaceViewModel> replaceViewModelFactory,
        Func<IQuickTranslateViewModel, IQuickTranslateTracker, OnboardingQuickTranslateReplaceViewModel> onboardingQuickTranslateReplaceViewModelFactory)
    {
        this.replaceViewModelFactory = replaceViewModelFactory;
        this.onboardingQuickTranslateReplaceViewModelFactory = onboardingQuickTranslateReplaceViewModelFactory;
    }

    public IQuickTranslateReplaceViewModel Create(ContextualPopupRequest request, IQuickTranslateViewModel quickTranslateViewModel, IQuickTranslateTracker tracker)
    {
        // Only the Onboarding open type is checked, so any other or new open type falls through to
        // the real paste path.
        if (request.OpenType is ContextualPopupOpenType.Onboarding)
        {
            // The request is dropped here, because the onboarding variant never pastes into
            // another application.
            return this.onboardingQuickTranslateReplaceViewModelFactory.Invoke(quickTranslateViewModel, tracker);
        }

        return this.replaceViewModelFactory.Invoke(request, quickTranslateViewModel, tracker);
    }
}
