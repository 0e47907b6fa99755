namespace DeepL.Models.Statistics;

/// <summary>
/// Adds one kind of context to a statistic before it is converted.
/// </summary>
public interface IStatisticEnricher
{
    void Enrich(Statistic statistic);
}
