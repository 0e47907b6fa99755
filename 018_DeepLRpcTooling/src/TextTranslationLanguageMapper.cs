using System.Globalization;
using System.Linq;
using DeepL.Models.Localization;
using DeepL.Utilities.DI;

namespace DeepL.Rpc.Tooling;

/// <summary>
/// Maps a culture to the backend's upper-case two-letter code; the English, Portuguese and Chinese
/// variants are also sent by name.
/// </summary>
internal sealed class TextTranslationLanguageMapper : ITextTranslationLanguageMapper, IContainerInstance
{
    private static readonly CultureInfo[] regionalVariants =
    [
        CultureInfos.EnglishGb,
        CultureInfos.EnglishUs,
        CultureInfos.PortugueseBr,
        CultureInfos.PortuguesePt,
        CultureInfos.ChineseSimplified,
        CultureInfos.ChineseTraditional,
    ];

    public (string LanguageCode, string? RegionalVariant) GetMapping(CultureInfo language)
        => (language.TwoLetterISOLanguageName.ToUpperInvariant(),
            regionalVariants.Contains(language) ? language.Name : null);
}
