/*
 * Records quick translate statistics and feature usage. Only the action, current language and
 * state are required; the other parameters default to null or Unspecified, so callers pass just
 * what fits the action.
 */
using DeepL.Models.FeatureUsageHistory;
using DeepL.Models.Statistics.Domain;
using DeepL.Models.Tooling;
using CultureInfo = System.Globalization.CultureInfo;

namespace DeepL.ViewModels.QuickTranslate.Statistics;

public interface IQuickTranslateTracker
{
    void RecordStatistic(
        QuickTranslateStatistic.Action action,
        CultureInfo currentTargetLanguage,
        QuickTranslationState state,
        CultureInfo? newTargetLanguage = null,
        ToolingTranslateResult? result = null,
        QuickTranslationError error = QuickTranslationError.Unspecified,
        QuickTranslateTrigger trigger = QuickTranslateTrigger.Unspecified,
        QuickTranslateCloseReason closeReason = QuickTranslateCloseReason.Unspecified);
    void RecordFeatureUsage(Features feature);
}
