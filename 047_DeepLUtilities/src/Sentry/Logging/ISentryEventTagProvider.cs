using System.Collections.Generic;

namespace DeepL.Utilities.Sentry.Logging
{
    /// <summary>
    /// Tags added to each error report.
    /// </summary>
    public interface ISentryEventTagProvider
    {
        IDictionary<string, string> GetTagsForSentryEvent();
    }
}
