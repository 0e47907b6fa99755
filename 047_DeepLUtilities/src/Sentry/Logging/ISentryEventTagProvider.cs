using System.Collections.Generic;

namespace DeepL.Utilities.Sentry.Logging
{
    /// <summary>
<<<<<<< HEAD
    /// Provides tags to attach to each crash report.
=======
    /// Tags added to each error report.
>>>>>>> main
    /// </summary>
    public interface ISentryEventTagProvider
    {
        IDictionary<string, string> GetTagsForSentryEvent();
    }
}
