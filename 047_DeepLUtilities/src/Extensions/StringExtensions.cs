using System;
using System.IO;

namespace DeepL.Utilities.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// The extension of a path in lower case, with its period, e.g. ".pdf"; empty if it has none.
        /// </summary>
        public static string GetExtension(this string path) => Path.GetExtension(path).ToLowerInvariant();

        public static string GetFileName(this string path) => Path.GetFileName(path);

        /// <summary>
        /// True for a non-blank name without characters the file system forbids in file names.
        /// </summary>
        public static bool IsValidFileName(this string fileName)
        {
            return !string.IsNullOrWhiteSpace(fileName) && fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        public static void ApplyNonEmpty(this string? value, Action<string> action)
        {
            if (!string.IsNullOrEmpty(value))
            {
                action(value);
            }
        }
    }
}
