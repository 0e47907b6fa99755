/*
 * Resolves localized strings by name and culture; the shown implementation returns empty on a miss
 * or an error.
 */
using System.Globalization;

namespace DeepL.Models.Translator
{
    public interface ILocalizationManager
    {
        string GetLocalizedString(string name, CultureInfo cultureInfo);
    }
}
