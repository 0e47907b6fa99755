using DeepL.ViewModels.MainWindow.Display;

namespace DeepL.ViewModels.Oidc.Display
{
    /// <summary>
    /// Contract other components use to show the login (or account) page of the main window.
    /// </summary>
    public interface IDisplayOidcLogin
    {
        void ShowWithMainWindow(MainWindowPage mainWindowPage);
    }
}
