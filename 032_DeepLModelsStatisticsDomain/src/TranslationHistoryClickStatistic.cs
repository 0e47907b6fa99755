/*
 * Immutable record of a clicked history entry: its lifetime, its position, and its source and
 * target character counts, tagged with ViewOpenedKind.History.
 */
namespace DeepL.Models.Statistics.Domain;

public class TranslationHistoryClickStatistic : ViewTrackingStatistic
{
    /// <summary>
    /// Arguments are stored without checks, so negative positions or durations pass through
    /// unchanged.
    /// </summary>
    public TranslationHistoryClickStatistic(
        TimeSpan entryLifetime,
        int entryPosition,
        int sourceTextCharacterCount,
        int targetTextCharacterCount) : base(ViewOpenedKind.History)
    {
        this.EntryLifetime = entryLifetime;
        this.EntryPosition = entryPosition;
        this.SourceTextCharacterCount = sourceTextCharacterCount;
        this.TargetTextCharacterCount = targetTextCharacterCount;
    }

    public TimeSpan EntryLifetime { get; }
    public int EntryPosition { get; }
    public int SourceTextCharacterCount { get; }
    public int TargetTextCharacterCount { get; }
}
