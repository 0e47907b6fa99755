using System.Globalization;

namespace DeepL.ViewModels.Localization;

/// <summary>
/// The supported languages as view models; a culture has one view model across all lists.
/// </summary>
public interface ICulturesViewModel
{
    CultureViewModel[] SupportedLanguages { get; }

    CultureViewModel[] SupportedQuickTranslateLanguages { get; }

    CultureViewModel[] SupportedDocumentTranslationSourceLanguages { get; }

    CultureViewModel[] SupportedDocumentTranslationTargetLanguages { get; }

    CultureViewModel Default { get; }

    /// <returns>The view model of the culture, or null when no list holds it.</returns>
    CultureViewModel Find(CultureInfo cultureInfo);
}
