using System.Globalization;
using DeepL.Models.Localization;

namespace DeepL.ViewModels.Localization;

/// <summary>
/// One language for the language lists; its name is read in the current UI language on each access.
/// </summary>
public sealed class CultureViewModel
{
    private readonly ICultures cultures;

    public CultureViewModel(CultureInfo cultureInfo, ICultures cultures)
    {
        CultureInfo = cultureInfo;
        this.cultures = cultures;
    }

    public CultureInfo CultureInfo { get; }

    public string DisplayName => cultures.GetLocalizedLanguageName(CultureInfo);

    public bool IsSupportingFormalityAsTargetLanguage() => cultures.FormalitySupportedLanguages.Contains(CultureInfo);

    /// <summary>
    /// False when this source language and the target form a pair without formality (Korean into
    /// Japanese).
    /// </summary>
    public bool IsSupportingFormalityWithTargetLanguage(CultureViewModel targetLanguage) =>
        !(cultures.FormalityUnsupportedLanguagePairs.TryGetValue(CultureInfo, out var unsupportedTargets)
          && unsupportedTargets.Contains(targetLanguage.CultureInfo));
}
