/*
 * Picks a destination path for a translated file that does not exist yet. The name is the source
 * name followed by a space and the target culture name, keeping the source extension. On each
 * collision a bracketed counter is added or raised until the file system reports no file at that
 * path.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.FileSystem;

namespace DeepL.ViewModels.DocumentTranslation
{
    internal static class DocumentTranslationHelper
    {
        /// <summary>
        /// Matches a bracketed number only at the very end of a name, such as the "(2)" in "report
        /// de-DE (2)".
        /// </summary>
        private static readonly Regex fileNumberPattern =
            new Regex(@"\((\d+)\)$", RegexOptions.Compiled);

        internal static string DetermineUnusedFileName(
            IFileSystem fileSystem,
            string destinationFolder,
            string sourceFileName,
            CultureInfo targetLanguage
        )
        {
            var sourceFileExtension = Path.GetExtension(sourceFileName);
            var sourceFileNameWithoutExtension =
                Path.GetFileNameWithoutExtension(sourceFileName) +
                " " + targetLanguage.Name;
            var destinationFolderPath = destinationFolder;

            // The validity check runs on the name after the culture suffix is added. A source name
            // with an empty or blank extension is rejected as well.
            if (!sourceFileNameWithoutExtension.IsValidFileName() ||
                string.IsNullOrWhiteSpace(sourceFileExtension))
            {
                throw new ArgumentException("Filename " + sourceFileName + " is not valid");
            }

            var unusedFileNameWithoutExtension = sourceFileNameWithoutExtension;
            var fullPath = Path.Combine(destinationFolderPath, unusedFileNameWithoutExtension) +
                           sourceFileExtension;

            var counter = 1;

            // If it exists, get a number that has not been used
            while (fileSystem.IsFileExists(fullPath))
            {
                // Example: "report.docx" with de-DE gives "report de-DE.docx"; if that file
                // exists, "report de-DE (1).docx", then "report de-DE (2).docx", and so on.
                unusedFileNameWithoutExtension =
                    GetModifiedFileName(unusedFileNameWithoutExtension, counter++);
                fullPath = Path.Combine(destinationFolderPath, unusedFileNameWithoutExtension) +
                           sourceFileExtension;
            }

            return fullPath;
        }

        private static string GetModifiedFileName(string previousFileName, int count)
        {
            // The first collision appends " (1)". Later counts replace that trailing number
            // instead of appending again, so a name never becomes "(1) (2)".
            return count == 1 ? $"{previousFileName} ({count})" : fileNumberPattern
                .Replace(previousFileName, _ => $"({count})");
        }
    }
}
