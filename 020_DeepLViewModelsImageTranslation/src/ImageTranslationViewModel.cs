using DeepL.Utilities.DI;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.Localization;

namespace DeepL.ViewModels.ImageTranslation;

/// <summary>
/// The image translation page's choices that its pickers follow; the target language starts as the
/// default language.
/// </summary>
internal sealed class ImageTranslationViewModel(ICulturesViewModel culturesViewModel) : ViewModelBase, IImageTranslationViewModel, IContainerInstance
{
    private CultureViewModel selectedTargetLanguage = culturesViewModel.Default;

    public CultureViewModel SelectedTargetLanguage
    {
        get => selectedTargetLanguage;
        set => SetAndRaisePropertyChanged(ref selectedTargetLanguage, value);
    }
}
