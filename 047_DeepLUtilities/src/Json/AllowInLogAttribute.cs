using System;

namespace DeepL.Utilities.Json
{
    /// <summary>
    /// Marks a setting whose value may be written to the log.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AllowInLogAttribute : Attribute
    {
    }
}
