namespace DeepL.ViewModels.DocumentTranslation;

/// <summary>
/// Chooses whether document translation is shown natively or as web content.
/// </summary>
public enum DocumentTranslationViewType
{
    Native,
    Web
}
