namespace DeepL.Models.Localization;

using System.Globalization;
using DeepL.Utilities.DI;

/// <inheritdoc cref="ITextTranslationLanguageMapper"/>
internal sealed class TextTranslationLanguageMapper : ITextTranslationLanguageMapper, IContainerInstance
{
    /// <summary>
    /// The code is the upper-case language (<c>EN</c>); a culture with a region or script, such as
    /// <c>en-GB</c> or <c>zh-Hans</c>, also gives its name as the regional variant, else null.
    /// </summary>
    public (string LanguageCode, string RegionalVariant) GetMapping(CultureInfo cultureInfo)
    {
        var languageCode = cultureInfo.TwoLetterISOLanguageName.ToUpperInvariant();
        var regionalVariant = cultureInfo.Name != cultureInfo.TwoLetterISOLanguageName ? cultureInfo.Name : null;
        return (languageCode, regionalVariant);
    }
}
