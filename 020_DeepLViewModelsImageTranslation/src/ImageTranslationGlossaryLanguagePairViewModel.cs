/*
 * Display data for one source-to-target pair of a glossary, taken from a term dictionary. The
 * texts are the culture names upper-cased invariantly, so "en" shows as "EN".
 */
using System.Globalization;
using DeepL.Models.Glossary;

namespace DeepL.ViewModels.ImageTranslation;
internal sealed class ImageTranslationGlossaryLanguagePairViewModel : IImageTranslationGlossaryLanguagePairViewModel
{
    public ImageTranslationGlossaryLanguagePairViewModel(TermDictionaryInfo termDictionaryInfo)
    {
        this.SourceLanguage = termDictionaryInfo.SourceLanguage;
        this.TargetLanguage = termDictionaryInfo.TargetLanguage;
    }

    public string SourceLanguageText => this.SourceLanguage.Name.ToUpper(CultureInfo.InvariantCulture);

    public string TargetLanguageText => this.TargetLanguage.Name.ToUpper(CultureInfo.InvariantCulture);

    /// <summary>
    /// False unless the owning glossary finds a reverse dictionary for this pair and sets it.
    /// </summary>
    public bool IsBidirectional { get; set; }

    public CultureInfo TargetLanguage { get; }

    public CultureInfo SourceLanguage { get; }
}
