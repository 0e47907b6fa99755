namespace DeepL.ViewModels.DocumentTranslation.Formality;

/// <summary>
/// Unspecified is the default value, separate from Automatic.
/// </summary>
public enum DocTransFormalityViewModel
{
    Unspecified,
    Formal,
    Informal,
    Automatic
}
