namespace DeepL.Models.Statistics;

/// <summary>
/// Runs every statistic enricher on a statistic.
/// </summary>
public interface IMultiStatisticEnricher
{
    void Enrich(Statistic statistic);
}
