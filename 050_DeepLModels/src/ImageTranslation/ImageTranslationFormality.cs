namespace DeepL.Models.ImageTranslation;

/// <summary>
/// The formality image translations are made in; AutoWithIndicatorColumn lets the translator
/// choose and mark it.
/// </summary>
public enum ImageTranslationFormality
{
    Unspecified,
    Formal,
    Informal,
    AutoWithIndicatorColumn,
}
