namespace DeepL.Models.Statistics;

/// <summary>
/// The history of sent statistics, newest last, and each new entry as it is recorded.
/// </summary>
public interface ISentStatisticPublisher
{
    IObservable<ISentStatistic> ObserveSentStatistics { get; }

    IEnumerable<ISentStatistic> SentStatistics { get; }
}
