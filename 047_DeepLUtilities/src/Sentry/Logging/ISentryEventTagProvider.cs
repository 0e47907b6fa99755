using System.Collections.Generic;

namespace DeepL.Utilities.Sentry.Logging
{
    /// <summary>
    /// Provides tags to attach to each crash report.
    /// </summary>
    public interface ISentryEventTagProvider
    {
        IDictionary<string, string> GetTagsForSentryEvent();
    }
}
