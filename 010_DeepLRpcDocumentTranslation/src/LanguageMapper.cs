/*
 * Converts between .NET CultureInfo values and the protobuf TranslationLanguage enum through one
 * table that is used in both directions. Culture to language looks up the culture, then its parent
 * for specific cultures; language to culture scans the table for a matching value. Either
 * direction throws DocumentTranslationException with UnsupportedTargetLanguage when nothing fits,
 * even when the value is a source or detected language.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DeepL.Models.DocumentTranslation;
using DeepL.Models.Localization;
using DeepL.PB.DocumentTranslation.Common;

namespace DeepL.Rpc.DocumentTranslation;

internal static class LanguageMapper
{
    /// <summary>
    /// Each language appears once as a value, so the reverse lookup finds at most one pair;
    /// regional entries such as EnglishGb sit beside their neutral form.
    /// </summary>
    private static readonly IReadOnlyDictionary<CultureInfo, TranslationLanguage> dict = new Dictionary<CultureInfo, TranslationLanguage>
    {
        { CultureInfos.Bulgarian, TranslationLanguage.Bg },
        { CultureInfos.Chinese, TranslationLanguage.Zh },
        { CultureInfos.Czech, TranslationLanguage.Cs },
        { CultureInfos.Danish, TranslationLanguage.Da },
        { CultureInfos.Dutch, TranslationLanguage.Nl },
        { CultureInfos.English, TranslationLanguage.En },
        { CultureInfos.EnglishGb, TranslationLanguage.EnGb },
        { CultureInfos.EnglishUs, TranslationLanguage.EnUs },
        { CultureInfos.Estonian, TranslationLanguage.Et },
        { CultureInfos.Finnish, TranslationLanguage.Fi },
        { CultureInfos.French, TranslationLanguage.Fr },
        { CultureInfos.German, TranslationLanguage.De },
        { CultureInfos.Greek, TranslationLanguage.El },
        { CultureInfos.Hungarian, TranslationLanguage.Hu },
        { CultureInfos.Indonesian, TranslationLanguage.Id },
        { CultureInfos.Italian, TranslationLanguage.It },
        { CultureInfos.Japanese, TranslationLanguage.Ja },
        { CultureInfos.Korean, TranslationLanguage.Ko },
        { CultureInfos.Latvian, TranslationLanguage.Lv },
        { CultureInfos.Lithuanian, TranslationLanguage.Lt },
        { CultureInfos.Norwegian, TranslationLanguage.Nb },
        { CultureInfos.Polish, TranslationLanguage.Pl },
        { CultureInfos.Portuguese, TranslationLanguage.Pt },
        { CultureInfos.PortugueseBr, TranslationLanguage.PtBr },
        { CultureInfos.PortuguesePt, TranslationLanguage.PtPt },
        { CultureInfos.Romanian, TranslationLanguage.Ro },
        { CultureInfos.Russian, TranslationLanguage.Ru },
        { CultureInfos.Slovenian, TranslationLanguage.Sl },
        { CultureInfos.Slovak, TranslationLanguage.Sk },
        { CultureInfos.Spanish, TranslationLanguage.Es },
        { CultureInfos.Swedish, TranslationLanguage.Sv },
        { CultureInfos.Turkish, TranslationLanguage.Tr },
        { CultureInfos.UkrainianUa, TranslationLanguage.Uk }
    };

    public static TranslationLanguage Map(CultureInfo value)
    {
        if (dict.TryGetValue(value, out var language))
            return language;

        // Fallback for specific cultures: if, say, a regional German culture is not a key, its
        // parent is tried, which gives De when that parent equals CultureInfos.German; neutral
        // cultures skip this step.
        if (!value.IsNeutralCulture && dict.TryGetValue(value.Parent, out language))
            return language;

        throw new DocumentTranslationException(DocumentErrorKind.UnsupportedTargetLanguage);
    }

    public static CultureInfo Map(TranslationLanguage value)
    {
        // Because values are unique, enumeration order does not matter; FirstOrDefault yields null
        // when there is no match, which triggers the throw.
        return dict
                   .Where(pair => pair.Value == value)
                   .Select(pair => pair.Key)
                   .FirstOrDefault()
               ?? throw new DocumentTranslationException(DocumentErrorKind.UnsupportedTargetLanguage);
    }
}
