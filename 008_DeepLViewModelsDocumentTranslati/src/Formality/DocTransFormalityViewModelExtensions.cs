/*
 * Converts formality values between the model enum and the view-model enum in both directions.
 * Formal, Informal and Automatic map by name, and every other value, including Unspecified, maps
 * to Unspecified.
 */
using DeepL.Models.DocumentTranslation.Formality;

namespace DeepL.ViewModels.DocumentTranslation.Formality;

public static class DocTransFormalityViewModelExtensions
{
    public static DocTransFormalityViewModel ToViewModel(this DocTransFormality model)
    {
        // Any value outside the three named cases, such as an undefined cast integer, falls to
        // Unspecified instead of throwing.
        return model switch
        {
            DocTransFormality.Formal => DocTransFormalityViewModel.Formal,
            DocTransFormality.Informal => DocTransFormalityViewModel.Informal,
            DocTransFormality.Automatic => DocTransFormalityViewModel.Automatic,
            _ => DocTransFormalityViewModel.Unspecified
        };
    }

    public static DocTransFormality ToModel(this DocTransFormalityViewModel viewModel)
    {
        return viewModel switch
        {
            DocTransFormalityViewModel.Formal => DocTransFormality.Formal,
            DocTransFormalityViewModel.Informal => DocTransFormality.Informal,
            DocTransFormalityViewModel.Automatic => DocTransFormality.Automatic,
            _ => DocTransFormality.Unspecified
        };
    }
}
