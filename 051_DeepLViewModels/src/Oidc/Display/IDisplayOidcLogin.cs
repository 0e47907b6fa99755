using DeepL.ViewModels.MainWindow.Display;

namespace DeepL.ViewModels.Oidc.Display;

/// <summary>
/// Starts the sign-in and shows the main window on the given page.
/// </summary>
public interface IDisplayOidcLogin
{
    void ShowWithMainWindow(MainWindowPage page);
}
