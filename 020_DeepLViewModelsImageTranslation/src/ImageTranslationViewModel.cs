using DeepL.Models.Localization;
using DeepL.Utilities.DI;
using DeepL.ViewModels.DocumentTranslation.LanguageSelection;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.Localization;

namespace DeepL.ViewModels.ImageTranslation;

/// <summary>
/// The image translation page's choices that its pickers follow; the target language starts as the
/// document translation's target language starts (English (GB) when the image list lacks it).
/// </summary>
internal sealed class ImageTranslationViewModel(ICultures cultures, ICulturesViewModel culturesViewModel, ISelectedTargetLanguageViewModel documentTargetLanguage)
    : ViewModelBase, IImageTranslationViewModel, IContainerInstance
{
    public CultureViewModel[] TargetLanguages { get; } =
        cultures.SupportedImageTranslationTargetLanguages.Select(culturesViewModel.Find).OrderBy(vm => vm.DisplayName).ToArray();

    private CultureViewModel selectedTargetLanguage =
        cultures.SupportedImageTranslationTargetLanguages.Contains(documentTargetLanguage.SelectedLanguage.CultureInfo)
            ? documentTargetLanguage.SelectedLanguage
            : culturesViewModel.Find(CultureInfos.EnglishGb);

    public CultureViewModel SelectedTargetLanguage
    {
        get => selectedTargetLanguage;
        set => SetAndRaisePropertyChanged(ref selectedTargetLanguage, value);
    }
}
