namespace DeepL.ViewModels.DocumentTranslation;

/// <summary>
/// Chooses whether document translation is shown natively or as web content, and which
/// generation of the page (V1 legacy, V2 current) is shown.
/// </summary>
public enum DocumentTranslationViewType
{
    Native,
    Web,
    V1,
    V2,
    DocumentModal
}
