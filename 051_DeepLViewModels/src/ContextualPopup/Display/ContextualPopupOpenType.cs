namespace DeepL.ViewModels.ContextualPopup.Display;

/// <summary>
/// How a contextual popup was opened: by the shortcut, by the onboarding, or to replace the
/// selected text with its quick translation.
/// </summary>
public enum ContextualPopupOpenType
{
    Shortcut,
    Onboarding,
    ReplaceWithQuickTranslation,
}
