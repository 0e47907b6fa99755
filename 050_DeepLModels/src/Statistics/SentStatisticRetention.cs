namespace DeepL.Models.Statistics;

/// <summary>
/// Keeps the sent-statistics history bounded.
/// </summary>
public static class SentStatisticRetention
{
    /// <summary>
    /// Removes the oldest entries (the list is oldest first) of every group that holds more than
    /// <paramref name="limit"/> entries.
    /// </summary>
    public static void RemoveOldestBeyondLimit<T, TKey>(IList<T> entries, Func<T, TKey> groupOf, int limit)
    {
        foreach (var group in entries.GroupBy(groupOf).ToList())
        {
            foreach (var entry in group.Take(group.Count() - limit).ToList())
            {
                entries.Remove(entry);
            }
        }
    }
}
