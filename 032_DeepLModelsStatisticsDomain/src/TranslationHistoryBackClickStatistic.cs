/*
 * Marks a back click in the history view; it carries no data.
 */
namespace DeepL.Models.Statistics.Domain;

public class TranslationHistoryBackClickStatistic : ViewTrackingStatistic
{
    public TranslationHistoryBackClickStatistic()
        : base(ViewOpenedKind.History)
    {
    }
}
