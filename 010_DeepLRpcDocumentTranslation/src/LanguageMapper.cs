using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DeepL.Models.DocumentTranslation;
using DeepL.Models.Localization;
using DeepL.PB.DocumentTranslation.Common;

namespace DeepL.Rpc.DocumentTranslation;

/// <summary>
/// Two-way mapping between cultures and service languages, all from one table so both directions
/// agree.
/// </summary>
internal static class LanguageMapper
{
    private static readonly IReadOnlyDictionary<CultureInfo, TranslationLanguage> dict = new Dictionary<CultureInfo, TranslationLanguage>
    {
        { CultureInfos.Bulgarian, TranslationLanguage.Bulgarian },
        { CultureInfos.Chinese, TranslationLanguage.Chinese },
        { CultureInfos.Czech, TranslationLanguage.Czech },
        { CultureInfos.Danish, TranslationLanguage.Danish },
        { CultureInfos.Dutch, TranslationLanguage.Dutch },
        { CultureInfos.English, TranslationLanguage.English },
        { CultureInfos.EnglishGb, TranslationLanguage.EnglishBritish },
        { CultureInfos.EnglishUs, TranslationLanguage.EnglishAmerican },
        { CultureInfos.Estonian, TranslationLanguage.Estonian },
        { CultureInfos.Finnish, TranslationLanguage.Finnish },
        { CultureInfos.French, TranslationLanguage.French },
        { CultureInfos.German, TranslationLanguage.German },
        { CultureInfos.Greek, TranslationLanguage.Greek },
        { CultureInfos.Hungarian, TranslationLanguage.Hungarian },
        { CultureInfos.Indonesian, TranslationLanguage.Indonesian },
        { CultureInfos.Italian, TranslationLanguage.Italian },
        { CultureInfos.Japanese, TranslationLanguage.Japanese },
        { CultureInfos.Korean, TranslationLanguage.Korean },
        { CultureInfos.Latvian, TranslationLanguage.Latvian },
        { CultureInfos.Lithuanian, TranslationLanguage.Lithuanian },
        { CultureInfos.Norwegian, TranslationLanguage.Norwegian },
        { CultureInfos.Polish, TranslationLanguage.Polish },
        { CultureInfos.Portuguese, TranslationLanguage.Portuguese },
        { CultureInfos.PortugueseBr, TranslationLanguage.PortugueseBrazilian },
        { CultureInfos.PortuguesePt, TranslationLanguage.PortuguesePortuguese },
        { CultureInfos.Romanian, TranslationLanguage.Romanian },
        { CultureInfos.Russian, TranslationLanguage.Russian },
        { CultureInfos.Slovenian, TranslationLanguage.Slovenian },
        { CultureInfos.Slovak, TranslationLanguage.Slovak },
        { CultureInfos.Spanish, TranslationLanguage.Spanish },
        { CultureInfos.Swedish, TranslationLanguage.Swedish },
        { CultureInfos.Turkish, TranslationLanguage.Turkish },
        { CultureInfos.UkrainianUa, TranslationLanguage.Ukrainian }
    };

    public static TranslationLanguage Map(CultureInfo value)
    {
        if (dict.TryGetValue(value, out var language))
            return language;

        // A specific culture with no entry falls back to its parent, so a regional German culture
        // maps to German; a neutral culture is not tried again, which stops the fallback before
        // the invariant culture.
        if (!value.IsNeutralCulture && dict.TryGetValue(value.Parent, out language))
            return language;

        // Unknown cultures are reported as unsupported target languages even when they came in as
        // a source language.
        throw new DocumentTranslationException(DocumentErrorKind.UnsupportedTargetLanguage);
    }

    public static CultureInfo Map(TranslationLanguage value)
    {
        // Reverse lookup scans the table and takes the first culture with this language; each
        // language appears once, so the result is unique.
        return dict
                   .Where(pair => pair.Value == value)
                   .Select(pair => pair.Key)
                   .FirstOrDefault()
               ?? throw new DocumentTranslationException(DocumentErrorKind.UnsupportedTargetLanguage);
    }
}
