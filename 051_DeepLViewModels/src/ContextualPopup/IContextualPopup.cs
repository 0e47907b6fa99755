using DeepL.ViewModels.ContextualPopup.Display;

namespace DeepL.ViewModels.ContextualPopup;

/// <summary>
/// One kind of contextual popup; only enabled ones are shown.
/// </summary>
public interface IContextualPopup
{
    bool IsEnabled { get; }

    void Show(ContextualPopupRequest quickTranslateRequest);
}
