namespace DeepL.ViewModels.DocumentTranslation.Formality;

/// <summary>
/// Unspecified is the default value, separate from Automatic. Neutral is what is sent when no
/// formality may be chosen; like Unspecified it maps to no formality.
/// </summary>
public enum DocTransFormalityViewModel
{
    Unspecified,
    Formal,
    Informal,
    Automatic,
    Neutral
}
