namespace DeepL.Models.ContextualPopup;

/// <summary>
/// The page a contextual popup opens on.
/// </summary>
public enum ContextualPopupPageIdentifier
{
    Translator,
}
