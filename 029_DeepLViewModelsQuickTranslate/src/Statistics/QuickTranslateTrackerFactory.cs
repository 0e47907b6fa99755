/*
 * Creates the statistics tracker for a popup. Onboarding requests get a tracker that logs and
 * publishes onboarding wizard statistics. All other requests get one bound to the request, which
 * publishes quick translate statistics and stores feature usage.
 */
using DeepL.ViewModels.ContextualPopup.Display;
using System;

namespace DeepL.ViewModels.QuickTranslate.Statistics;

internal class QuickTranslateTrackerFactory : IQuickTranslateTrackerFactory
{
    private readonly Func<ContextualPopupRequest, QuickTranslateTracker> actualStatisticsTrackerFactory;
    private readonly Func<OnboardingQuickTranslateTracker> onboardingQuickTranslateStatisticsTrackerFactory;

    public QuickTranslateTrackerFactory(
        Func<ContextualPopupRequest, QuickTranslateTracker> actualStatisticsTrackerFactory, 
        Func<OnboardingQuickTranslateTracker> onboardingQuickTranslateStatisticsTrackerFactory)
    {
        this.actualStatisticsTrackerFactory = actualStatisticsTrackerFactory;
        this.onboardingQuickTranslateStatisticsTrackerFactory = onboardingQuickTranslateStatisticsTrackerFactory;
    }

    public IQuickTranslateTracker Create(ContextualPopupRequest request)
    {
        if (request.OpenType is ContextualPopupOpenType.Onboarding)
        {
            // The onboarding tracker needs no request, because it reports neither the source text
            // length nor the app name.
            return this.onboardingQuickTranslateStatisticsTrackerFactory.Invoke();
        }

        return this.actualStatisticsTrackerFactory.Invoke(request);
    }
}
