/*
 * Publishes a QuickTranslateStatistic event for each quick translate action recorded outside
 * onboarding. Each event combines the caller's action, languages, state, error, trigger and close
 * reason with the source text length and source app name from the popup request captured at
 * construction. The view model enums are translated into the statistic's own enums. Feature usage
 * goes straight to the feature usage history instead.
 */
using DeepL.Models.FeatureUsageHistory;
using DeepL.Models.Statistics.Domain;
using DeepL.Models.Tooling;
using DeepL.Utilities.Events;
using DeepL.ViewModels.ContextualPopup.Display;
using CultureInfo = System.Globalization.CultureInfo;

namespace DeepL.ViewModels.QuickTranslate.Statistics;

internal sealed class QuickTranslateTracker : IQuickTranslateTracker
{
    private readonly IEventPublisher eventPublisher;
    private readonly IFeatureUsageHistory featureUsageHistory;
    /// <summary>
    /// Fixed for the tracker's lifetime; every statistic reports this request's source text length
    /// and app name.
    /// </summary>
    private readonly ContextualPopupRequest request;

    public QuickTranslateTracker(
        ContextualPopupRequest request,
        IEventPublisher eventPublisher,
        IFeatureUsageHistory featureUsageHistory)
    {
        this.eventPublisher = eventPublisher;
        this.featureUsageHistory = featureUsageHistory;
        this.request = request;
    }

    /// <summary>
    /// Optional values become absent fields: without a result, SourceLanguage and TargetTextLength
    /// are null.
    /// </summary>
    public void RecordStatistic(
        QuickTranslateStatistic.Action action,
        CultureInfo currentTargetLanguage,
        QuickTranslationState state,
        CultureInfo? newTargetLanguage = null,
        ToolingTranslateResult? result = null,
        QuickTranslationError error = QuickTranslationError.Unspecified,
        QuickTranslateTrigger trigger = QuickTranslateTrigger.Unspecified,
        QuickTranslateCloseReason closeReason = QuickTranslateCloseReason.Unspecified)
    {
        // An error is reported only when the state is Error. For example, state Translating with
        // error TextTooLong still yields Error.None, and state Error with error Unspecified also
        // yields None. KeyboardShortcut maps to Keyboard and MouseClick to Mouse. Some close
        // reasons get new names: UserClickedCloseButton becomes ActivationButtonToggled,
        // UserPressedCloseShortcut becomes ActivationShortcut, UserClickedXButton becomes
        // XButtonClosed and SettingsOpened becomes OpenSettings. Unspecified and any unlisted
        // value become Unspecified. The source length is taken from the request's SourceText, not
        // from the view model.
        eventPublisher.Publish(new QuickTranslateStatistic(action, currentTargetLanguage, this.request.SourceText.Length)
        {
            SourceLanguage = result?.SourceLanguage,
            NewTargetLanguage = newTargetLanguage,
            TranslationError = state switch
            {
                QuickTranslationState.Error => error switch
                {
                    QuickTranslationError.Generic => QuickTranslateStatistic.Error.Generic,
                    QuickTranslationError.TextTooLong => QuickTranslateStatistic.Error.TextTooLong,
                    QuickTranslationError.InvoluntaryLogout => QuickTranslateStatistic.Error.InvoluntaryLogout,
                    QuickTranslationError.UsageLimitReached => QuickTranslateStatistic.Error.UsageLimitReached,
                    _ => QuickTranslateStatistic.Error.None
                },
                _ => QuickTranslateStatistic.Error.None
            },
            UserTrigger = trigger switch
            {
                QuickTranslateTrigger.KeyboardShortcut => QuickTranslateStatistic.Trigger.Keyboard,
                QuickTranslateTrigger.MouseClick => QuickTranslateStatistic.Trigger.Mouse,
                _ => QuickTranslateStatistic.Trigger.Unspecified
            },
            SourceApp = this.request.SourceAppName,
            TargetTextLength = result?.TargetText.Length,
            CloseReason = closeReason switch
            {
                QuickTranslateCloseReason.TextCopied => QuickTranslateStatistic.CloseType.TextCopied,
                QuickTranslateCloseReason.TextReplaced => QuickTranslateStatistic.CloseType.TextReplaced,
                QuickTranslateCloseReason.WindowLostFocus => QuickTranslateStatistic.CloseType.WindowLostFocus,
                QuickTranslateCloseReason.DeepLAppOpened => QuickTranslateStatistic.CloseType.DeepLAppOpened,
                QuickTranslateCloseReason.UserClickedCloseButton => QuickTranslateStatistic.CloseType.ActivationButtonToggled,
                QuickTranslateCloseReason.UserClickedXButton => QuickTranslateStatistic.CloseType.XButtonClosed,
                QuickTranslateCloseReason.UserPressedCloseShortcut => QuickTranslateStatistic.CloseType.ActivationShortcut,
                QuickTranslateCloseReason.SettingsOpened => QuickTranslateStatistic.CloseType.OpenSettings,
                QuickTranslateCloseReason.InactiveSubscription => QuickTranslateStatistic.CloseType.InactiveSubscription,
                QuickTranslateCloseReason.QuickTranslateDeactivated => QuickTranslateStatistic.CloseType.QuickTranslateDeactivated,
                QuickTranslateCloseReason.SignUp => QuickTranslateStatistic.CloseType.SignUp,
                QuickTranslateCloseReason.TryPro => QuickTranslateStatistic.CloseType.TryPro,
                QuickTranslateCloseReason.Login => QuickTranslateStatistic.CloseType.Login,
                QuickTranslateCloseReason.HardBlock => QuickTranslateStatistic.CloseType.HardBlock,
                _ => QuickTranslateStatistic.CloseType.Unspecified,
            }
        });
    }

    /// <summary>
    /// Unlike RecordStatistic, this publishes no event; it only updates the feature usage history.
    /// </summary>
    public void RecordFeatureUsage(Features feature)
    {
        this.featureUsageHistory.RecordUsage(feature);
    }
}
