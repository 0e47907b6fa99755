/*
 * Passes a statistic through each injected enricher in turn, in the order received.
 */
using DeepL.Utilities.DI;

namespace DeepL.Models.Statistics;

internal sealed class MultiStatisticEnricher : IMultiStatisticEnricher, IContainerInstance
{
    private readonly IReadOnlyList<IStatisticEnricher> enrichers;

    public MultiStatisticEnricher(IEnumerable<IStatisticEnricher> enrichers)
    {
        // Copied once so the injected sequence is not enumerated again per statistic.
        this.enrichers = enrichers.ToList();
    }

    public void Enrich(Statistic statistic)
    {
        foreach (var enricher in enrichers)
        {
            enricher.Enrich(statistic);
        }
    }
}
