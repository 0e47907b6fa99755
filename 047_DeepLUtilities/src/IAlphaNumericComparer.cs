using System.Collections.Generic;

namespace DeepL.Utilities
{
    /// <summary>
    /// Compares strings so that runs of digits are ordered by their numeric value.
    /// </summary>
    public interface IAlphaNumericComparer : IComparer<string>
    {
    }
}
