using System.Collections.Concurrent;
using DeepL.Utilities.DI;

namespace DeepL.Models.FeatureUsageHistory;

/// <summary>
/// Keeps when each feature was last used in this run.
/// </summary>
internal sealed class FeatureUsageHistoryStore : IFeatureUsageHistory, IContainerInstance
{
    private readonly ConcurrentDictionary<Features, DateTimeOffset> lastUsed = new();

    public void RecordUsage(Features feature) => lastUsed[feature] = DateTimeOffset.Now;
}
