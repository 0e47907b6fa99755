using System;

namespace DeepL.Utilities
{
    /// <summary>
    /// The current time with its offset.
    /// </summary>
    public interface IDateTimeOffsetSource
    {
        DateTimeOffset Now { get; }
        DateTimeOffset UtcNow { get; }
    }
}
