using System.Globalization;
using System.Resources;
using DeepL.NativeApps.Windows.Texts;

namespace DeepL.Models.Translator
{
    /// <summary>
    /// Handles requests for localized strings.
    /// </summary>
    internal class LocalizationManager : ILocalizationManager
    {
        /// <summary>
        /// The resource set is looked up by the full type name of Texts in its own assembly, so
        /// renaming or moving Texts changes which resources are found.
        /// </summary>
        private readonly ResourceManager resourceManager = new ResourceManager(typeof(Texts).FullName, typeof(Texts).Assembly);

        /// <summary>
        /// Gets the localized string for the provided <paramref name="name"/> and language (<paramref name="cultureInfo"/>).
        /// </summary>
        /// <param name="name">A unique identifier of the localized text.</param>
        /// <returns>A <see cref="string"/> value containing the localized text.
        /// Returns <see cref="string.Empty"/> if no localized text has been found for the given key and language.
        /// </returns>
        public string GetLocalizedString(string name, CultureInfo cultureInfo)
        {
            try
            {
                // A missing key gives null and is turned into an empty string, so callers only
                // ever need to check for empty.
                return resourceManager.GetString(name, cultureInfo) ?? string.Empty;
            }
            catch
            {
                // Any lookup failure, such as a missing satellite assembly, also ends as an empty
                // string instead of an exception.
                return string.Empty;
            }
        }
    }
}
