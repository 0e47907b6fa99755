/*
 * Immutable snapshot of the history's item and character counts, tagged with
 * ViewOpenedKind.History; the counts are stored as given.
 */
namespace DeepL.Models.Statistics.Domain;

public class TranslationHistoryAmountStatistic : ViewTrackingStatistic
{
    public TranslationHistoryAmountStatistic(int historyItemCount, int historyCharacterCount)
        : base(ViewOpenedKind.History)
    {
        this.HistoryItemCount = historyItemCount;
        this.HistoryCharacterCount = historyCharacterCount;
    }

    public int HistoryItemCount { get; }
    public int HistoryCharacterCount { get; }
}
