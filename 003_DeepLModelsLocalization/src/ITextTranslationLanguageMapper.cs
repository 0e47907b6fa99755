namespace DeepL.Models.Localization;

using System.Globalization;

/// <summary>
/// Maps a culture to the language code and regional variant that text translation requests take.
/// </summary>
public interface ITextTranslationLanguageMapper
{
    (string LanguageCode, string RegionalVariant) GetMapping(CultureInfo cultureInfo);
}
