/*
 * Maps formality between the model enum and the view-model enum in both directions. The model's
 * AutoWithIndicatorColumn corresponds to Automatic, and anything unmatched maps to Unspecified on
 * either side.
 */
using DeepL.Models.ImageTranslation;

namespace DeepL.ViewModels.ImageTranslation;

public static class ImageTranslationFormalityViewModelExtensions
{
    /// <summary>
    /// A model value outside the three listed ones becomes Unspecified rather than throwing, and
    /// ToModel turns that back into Unspecified.
    /// </summary>
    public static ImageTranslationFormalityViewModel ToViewModel(this ImageTranslationFormality model) => model switch
    {
        ImageTranslationFormality.Formal => ImageTranslationFormalityViewModel.Formal,
        ImageTranslationFormality.Informal => ImageTranslationFormalityViewModel.Informal,
        ImageTranslationFormality.AutoWithIndicatorColumn => ImageTranslationFormalityViewModel.Automatic,
        _ => ImageTranslationFormalityViewModel.Unspecified,
    };

    public static ImageTranslationFormality ToModel(this ImageTranslationFormalityViewModel viewModel) => viewModel switch
    {
        ImageTranslationFormalityViewModel.Formal => ImageTranslationFormality.Formal,
        ImageTranslationFormalityViewModel.Informal => ImageTranslationFormality.Informal,
        ImageTranslationFormalityViewModel.Automatic => ImageTranslationFormality.AutoWithIndicatorColumn,
        _ => ImageTranslationFormality.Unspecified,
    };
}
