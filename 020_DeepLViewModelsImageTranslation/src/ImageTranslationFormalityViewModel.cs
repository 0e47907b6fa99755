/*
 * Lists the formality choices for image translation; Unspecified is listed first, so it is the
 * enum's default value.
 */
namespace DeepL.ViewModels.ImageTranslation;

public enum ImageTranslationFormalityViewModel
{
    Unspecified,
    Automatic,
    Formal,
    Informal
}
