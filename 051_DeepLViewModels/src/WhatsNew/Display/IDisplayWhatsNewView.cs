namespace DeepL.ViewModels.WhatsNew.Display;

/// <summary>
/// Shows the release notes.
/// </summary>
public interface IDisplayWhatsNewView
{
    void Show();
}
