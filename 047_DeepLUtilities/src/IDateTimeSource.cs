using System;

namespace DeepL.Utilities
{
    /// <summary>
    /// The current local time.
    /// </summary>
    public interface IDateTimeSource
    {
        DateTime Now { get; }
    }
}
