using DeepL.Models.Account;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.Account.Display;
using DeepL.ViewModels.MainWindow.Display;
using DeepL.ViewModels.Oidc.Display;

namespace DeepL.Views.MainWindow;

/// <summary>
/// The sign-in has no login page in this build: the main window comes up at the asked page and the
/// sign-in runs; the pages and the menu bar follow the user change it brings.
/// </summary>
internal class DisplayOidcLogin(IDisplayMainWindow displayMainWindow, LoginFacade loginFacade, ILogger logger) : IDisplayOidcLogin, IDisplayLoginView
{
    public void ShowWithMainWindow(MainWindowPage page)
    {
        displayMainWindow.DisplayWindow(page);
        loginFacade.LoginAsync().HandleException(e => logger.Warning("Sign-in failed: {Exception}", e));
    }

    public void Show(DisplayLoginRequestViewModel request) => ShowWithMainWindow(MainWindowPage.Login);
}
