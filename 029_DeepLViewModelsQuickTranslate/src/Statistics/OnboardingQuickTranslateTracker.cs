/*
 * Turns quick translate statistics into onboarding wizard statistics while the onboarding popup is
 * shown. Each call logs the action, then maps Copy, Replace, RecordFeatureUsage and some Close
 * calls to onboarding actions and publishes an OnboardingWizardStatistic with an unspecified step.
 * Any other action is only logged. Feature usage is logged and is not stored in any history.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Models.Browser;
using DeepL.Utilities.Events;
using DeepL.Utilities.Logging;
using CultureInfo = System.Globalization.CultureInfo;

namespace DeepL.ViewModels.QuickTranslate.Statistics;

internal class OnboardingQuickTranslateTracker : IQuickTranslateTracker
{
    private readonly ILogger logger;
    private readonly IEventPublisher eventPublisher;

    public OnboardingQuickTranslateTracker(ILogger logger, IEventPublisher eventPublisher)
    {
        this.logger = logger;
        this.eventPublisher = eventPublisher;
    }

    public void RecordStatistic(
        QuickTranslateStatistic.Action action,
        CultureInfo currentTargetLanguage,
        QuickTranslationState state,
        CultureInfo? newTargetLanguage = null,
        Models.Tooling.ToolingTranslateResult? result = null,
        QuickTranslationError error = QuickTranslationError.Unspecified,
        QuickTranslateTrigger trigger = QuickTranslateTrigger.Unspecified,
        QuickTranslateCloseReason closeReason = QuickTranslateCloseReason.Unspecified)
    {
        // The close reason fills the second placeholder; it is Unspecified for every action but
        // closing.
        logger.Info("Onboarding Quick Translate Statistics for action: {0} - {1}", action, closeReason);

        // Both start as Unspecified; a call that leaves the action Unspecified publishes nothing.
        OnboardingWizardStatistic.Action onboardingAction = OnboardingWizardStatistic.Action.Unspecified;
        OnboardingWizardStatistic.QuickTranslateCloseReason onboardingCloseReason = OnboardingWizardStatistic.QuickTranslateCloseReason.Unspecified;

        switch (action)
        {
            case QuickTranslateStatistic.Action.Copy:
                onboardingAction = OnboardingWizardStatistic.Action.QuickTranslateCopyTranslation;
                break;
            case QuickTranslateStatistic.Action.Replace:
                onboardingAction = OnboardingWizardStatistic.Action.QuickTranslateInsertTranslation;
                break;
            // This maps the RecordFeatureUsage statistic action; calls to the RecordFeatureUsage
            // method below never publish.
            case QuickTranslateStatistic.Action.RecordFeatureUsage:
                onboardingAction = OnboardingWizardStatistic.Action.QuickTranslateFeatureUsed;
                break;
            case QuickTranslateStatistic.Action.Close:
                // Only these four close reasons count as a QuickTranslateClose action. Reasons
                // such as TextReplaced or SettingsOpened leave the action Unspecified, so nothing
                // is published for them.
                if (closeReason is QuickTranslateCloseReason.WindowLostFocus
                    or QuickTranslateCloseReason.UserPressedCloseShortcut
                    or QuickTranslateCloseReason.UserClickedXButton
                    or QuickTranslateCloseReason.UserClickedCloseButton)
                {
                    onboardingAction = OnboardingWizardStatistic.Action.QuickTranslateClose;
                }

                // The same four reasons carry over. Any other reason becomes Unspecified, but that
                // value is never published because the action also stays Unspecified.
                onboardingCloseReason = closeReason switch
                {
                    QuickTranslateCloseReason.UserClickedCloseButton => OnboardingWizardStatistic.QuickTranslateCloseReason.UserClickedCloseButton,
                    QuickTranslateCloseReason.UserClickedXButton => OnboardingWizardStatistic.QuickTranslateCloseReason.UserClickedXButton,
                    QuickTranslateCloseReason.UserPressedCloseShortcut => OnboardingWizardStatistic.QuickTranslateCloseReason.UserPressedCloseShortcut,
                    QuickTranslateCloseReason.WindowLostFocus => OnboardingWizardStatistic.QuickTranslateCloseReason.WindowLostFocus,
                    _ => OnboardingWizardStatistic.QuickTranslateCloseReason.Unspecified
                };
                break;
            default:
                // Actions such as ReplaceRequested or ReplaceNotPossible land here and are dropped
                // after logging.
                onboardingAction = OnboardingWizardStatistic.Action.Unspecified;
                break;
        }

        if (onboardingAction is not OnboardingWizardStatistic.Action.Unspecified)
        {
            // The step is left Unspecified; for example, a Copy yields
            // (QuickTranslateCopyTranslation, Unspecified, Unspecified).
            eventPublisher.Publish(new OnboardingWizardStatistic(onboardingAction, OnboardingWizardStatistic.Step.Unspecified, onboardingCloseReason));
        }
    }

    /// <summary>
    /// Only logs; unlike QuickTranslateTracker, this writes nothing to the feature usage history.
    /// </summary>
    public void RecordFeatureUsage(Models.FeatureUsageHistory.Features feature)
    {
        logger.Info("Onboarding Quick Translate feature usage for action: {0}", feature);
    }
}
