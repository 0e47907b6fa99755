namespace DeepL.ViewModels.ContextualPopup.Display;

/// <summary>
/// Shows a request in the contextual popup that is enabled.
/// </summary>
public interface IDisplayContextualPopup
{
    void Show(ContextualPopupRequest request);
}
