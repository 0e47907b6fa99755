/*
 * Declares a source of string key-value tags for a performance transaction.
 */
using System.Collections.Generic;

namespace DeepL.Utilities.Sentry.Performance
{
    public interface IPerformanceTransactionTagProvider
    {
        IDictionary<string, string> GetTagsForPerfomanceTransaction();
    }
}
