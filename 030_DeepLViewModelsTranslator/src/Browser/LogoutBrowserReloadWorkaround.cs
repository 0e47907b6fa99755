using System;
using System.Reactive.Linq;
using DeepL.Models.Account;
using DeepL.Utilities.Scheduling;

namespace DeepL.ViewModels.Translator.Browser
{
    /// <summary>
    /// After a logout the translator page still shows the old session until it loads again, so it
    /// is reloaded. Created with the main window; the subscription lives as long as the login facade.
    /// </summary>
    public class LogoutBrowserReloadWorkaround
    {
        public LogoutBrowserReloadWorkaround(ILoginFacade loginFacade, IHaveMainScheduler haveMainScheduler, IWebViewRefresh webViewRefresh)
        {
            loginFacade.ObserveUserChanges
                .Where(user => !user.IsLoggedIn)
                .ObserveOn(haveMainScheduler.MainScheduler)
                .Subscribe(_ => webViewRefresh.Refresh());
        }
    }
}
