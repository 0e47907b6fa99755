namespace DeepL.Models.Localization;

using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The languages the app supports, and language codes resolved to cultures.
/// </summary>
public interface ICultures
{
    CultureInfo[] SupportedQuickTranslateLanguages { get; }

    CultureInfo[] SupportedImageTranslationTargetLanguages { get; }

    CultureInfo[] FormalitySupportedLanguages { get; }

    /// <summary>Source languages keyed to the target languages they cannot take formality with.</summary>
    IDictionary<CultureInfo, CultureInfo[]> FormalityUnsupportedLanguagePairs { get; }

    /// <exception cref="UnsupportedLanguageCodeException">The code cannot be resolved.</exception>
    CultureInfo ResolveLanguageCode(string languageCode);

    bool TryResolveLanguageCode(string languageCode, out CultureInfo result);

    /// <summary>The language's name in the UI language.</summary>
    string GetLocalizedLanguageName(CultureInfo language);
}
