using DeepL.Models.Account;
using DeepL.Utilities.Logging;

namespace DeepL.ViewModels.Translator
{
    /// <summary>
    /// The translator page reports whether its session is signed in. When the page was signed out
    /// (it gives a reason) while the app is still signed in, the app signs out too and shows the
    /// login.
    /// </summary>
    internal class LoginStatusChecker : ICheckLoginStatus
    {
        private readonly ILoginFacade loginFacade;
        private readonly ILogger logger;

        public LoginStatusChecker(ILoginFacade loginFacade, ILogger logger)
        {
            this.loginFacade = loginFacade;
            this.logger = logger;
        }

        public void CheckLoginStatus(bool isLoggedIn, string logoutReasonText)
        {
            if (!isLoggedIn && !string.IsNullOrEmpty(logoutReasonText) && loginFacade.CurrentUser.IsLoggedIn)
            {
                logger.Warning("The translator page was signed out ({Reason}); signing out the app", logoutReasonText);
                loginFacade.LogoutAndShowLogin();
            }
        }
    }
}
