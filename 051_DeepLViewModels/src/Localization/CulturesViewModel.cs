/*
 * Builds the language view models once, in the constructor, from the model's quick-translate
 * languages and two fixed document-translation lists, sharing one CultureViewModel per culture
 * through a dictionary. The three lists are mapped in turn, and then SupportedLanguages is taken
 * from the dictionary, so it holds each distinct culture of the three lists once. Find looks
 * cultures up in the same dictionary, which gets no entries after the constructor. Because the
 * document lists are never empty, SupportedLanguages always has an element at index 0 for Default.
 */
using System.Globalization;
using DeepL.Models.Localization;
using DeepL.Utilities.DI;

namespace DeepL.ViewModels.Localization;

/// <inheritdoc cref="ICulturesViewModel"/>
internal sealed class CulturesViewModel : ICulturesViewModel, IContainerInstance
{
    /// <summary>
    /// The source languages of document translation: the languages of its service, English and
    /// Portuguese without a region.
    /// </summary>
    private static readonly CultureInfo[] DocumentTranslationSourceLanguages =
    [
        CultureInfos.Bulgarian,
        CultureInfos.Chinese,
        CultureInfos.Czech,
        CultureInfos.Danish,
        CultureInfos.Dutch,
        CultureInfos.English,
        CultureInfos.Estonian,
        CultureInfos.Finnish,
        CultureInfos.French,
        CultureInfos.German,
        CultureInfos.Greek,
        CultureInfos.Hungarian,
        CultureInfos.Indonesian,
        CultureInfos.Italian,
        CultureInfos.Japanese,
        CultureInfos.Korean,
        CultureInfos.Latvian,
        CultureInfos.Lithuanian,
        CultureInfos.Norwegian,
        CultureInfos.Polish,
        CultureInfos.Portuguese,
        CultureInfos.Romanian,
        CultureInfos.Russian,
        CultureInfos.Slovenian,
        CultureInfos.Slovak,
        CultureInfos.Spanish,
        CultureInfos.Swedish,
        CultureInfos.Turkish,
        CultureInfos.UkrainianUa
    ];

    /// <summary>
    /// The target languages of document translation: as the sources, but English and Portuguese
    /// only with their regions.
    /// </summary>
    private static readonly CultureInfo[] DocumentTranslationTargetLanguages =
    [
        CultureInfos.Bulgarian,
        CultureInfos.Chinese,
        CultureInfos.Czech,
        CultureInfos.Danish,
        CultureInfos.Dutch,
        CultureInfos.EnglishGb,
        CultureInfos.EnglishUs,
        CultureInfos.Estonian,
        CultureInfos.Finnish,
        CultureInfos.French,
        CultureInfos.German,
        CultureInfos.Greek,
        CultureInfos.Hungarian,
        CultureInfos.Indonesian,
        CultureInfos.Italian,
        CultureInfos.Japanese,
        CultureInfos.Korean,
        CultureInfos.Latvian,
        CultureInfos.Lithuanian,
        CultureInfos.Norwegian,
        CultureInfos.Polish,
        CultureInfos.PortugueseBr,
        CultureInfos.PortuguesePt,
        CultureInfos.Romanian,
        CultureInfos.Russian,
        CultureInfos.Slovenian,
        CultureInfos.Slovak,
        CultureInfos.Spanish,
        CultureInfos.Swedish,
        CultureInfos.Turkish,
        CultureInfos.UkrainianUa
    ];

    /// <summary>
    /// Filled only inside the constructor. Its keys use CultureInfo equality, so two equal
    /// CultureInfo instances share one entry.
    /// </summary>
    private readonly Dictionary<CultureInfo, CultureViewModel> viewModels = new();

    public CulturesViewModel(ICultures cultures)
    {
        // Returns the stored view model when the culture was already mapped. Bulgarian, for
        // example, is in both document lists and yields the same object in both arrays.
        CultureViewModel GetOrCreate(CultureInfo cultureInfo)
        {
            if (!viewModels.TryGetValue(cultureInfo, out var viewModel))
            {
                viewModel = new CultureViewModel(cultureInfo, cultures);
                viewModels.Add(cultureInfo, viewModel);
            }

            return viewModel;
        }

        // If the model lists a culture twice, it appears twice in this array, and both entries are
        // the same view model.
        SupportedQuickTranslateLanguages = cultures.SupportedQuickTranslateLanguages.Select(GetOrCreate).ToArray();
        SupportedDocumentTranslationSourceLanguages = DocumentTranslationSourceLanguages.Select(GetOrCreate).ToArray();
        // These three calls must come before viewModels.Values is read; otherwise
        // SupportedLanguages would miss the cultures they add, such as the target-only EnglishGb.
        SupportedDocumentTranslationTargetLanguages = DocumentTranslationTargetLanguages.Select(GetOrCreate).ToArray();
        // Every language of the lists above, in the order first met.
        SupportedLanguages = viewModels.Values.ToArray();
    }

    public CultureViewModel[] SupportedLanguages { get; }

    public CultureViewModel[] SupportedQuickTranslateLanguages { get; }

    public CultureViewModel[] SupportedDocumentTranslationSourceLanguages { get; }

    public CultureViewModel[] SupportedDocumentTranslationTargetLanguages { get; }

    /// <summary>The first supported language, for when no wanted language is found.</summary>
    public CultureViewModel Default => SupportedLanguages[0];

    /// <summary>
    /// The null check is needed because Dictionary.TryGetValue throws on a null key. Null is also
    /// returned for cultures that are in none of the lists.
    /// </summary>
    public CultureViewModel Find(CultureInfo cultureInfo) =>
        cultureInfo is not null && viewModels.TryGetValue(cultureInfo, out var viewModel) ? viewModel : null;
}
