/*
 * Describes one glossary language pair, given both as display text and as cultures, with a
 * settable flag for two-way use.
 */
using System.Globalization;
using CultureInfo = System.Globalization.CultureInfo;

namespace DeepL.ViewModels.ImageTranslation;

public interface IImageTranslationGlossaryLanguagePairViewModel
{
    string SourceLanguageText { get; }

    string TargetLanguageText { get; }

    bool IsBidirectional { get; set; }

    CultureInfo TargetLanguage { get; }

    CultureInfo SourceLanguage { get; }
}
