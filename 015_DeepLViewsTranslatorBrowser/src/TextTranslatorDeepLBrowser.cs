/*
 * Sets up the base browser with the translator's request handler, bridge and download handler,
 * then reacts to view model signals: a refresh request reloads the page, and an A/B experiment
 * change rewrites a cookie. Cookies are written through the CEF cookie manager for a given URL,
 * and the session cookie is written when the browser is initialized. Load events report activity
 * and keep the view model's LoadErrorMessage in step: an error sets it, and a successful
 * main-frame load clears it.
 */
using System;
using System.Reactive.Disposables;
using CefSharp;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Http;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Browser.Cookies;
using DeepL.ViewModels.Proxy;
using DeepL.ViewModels.Translator;
using DeepL.ViewModels.Translator.Browser;
using DeepL.Views.Browser;
using DeepL.Views.Browser.Download;
using DeepL.Views.Browser.Initialization;

namespace DeepL.Views.Translator.Browser;

/// <summary>
/// The browser of the translator tab: the translator page with the translator bridge bound, its
/// downloads, the session cookie of the current user and the A/B experiments as cookie.
/// </summary>
public sealed class TextTranslatorDeepLBrowser : AbstractDeepLBrowser, ISetSessionCookie, IBrowserUI, IContainerInstance
{
    private readonly IWebViewViewModel webViewViewModel;
    private readonly ISessionCookieFactory sessionCookieFactory;
    private readonly IABWebExperimentsCookieFactory abWebExperimentsCookieFactory;
    /// <summary>
    /// Holds both constructor subscriptions so OnDispose can end them together.
    /// </summary>
    private readonly CompositeDisposable disposables = new();

    public TextTranslatorDeepLBrowser(
        IWebViewViewModel webViewViewModel,
        ICefWrapper cefWrapper,
        IInstanceProxyHandlingViewModel instanceProxyHandlingViewModel,
        ILogger logger,
        IHaveMainScheduler haveMainScheduler,
        TextTranslatorRequestHandler requestHandler,
        IDeepLDialogHandler dialogHandler,
        Func<IDeepLBrowser, DeepLKeyboardHandler> keyboardHandlerFactory,
        ITranslatorBridge translatorBridge,
        IDeepLDownloadHandler downloadHandler,
        ISessionCookieFactory sessionCookieFactory,
        IAbWebExperimentSenderViewModel abWebExperimentSenderViewModel,
        IABWebExperimentsCookieFactory abWebExperimentsCookieFactory)
        : base(webViewViewModel, cefWrapper, instanceProxyHandlingViewModel, logger, haveMainScheduler, requestHandler, dialogHandler,
            keyboardHandlerFactory, translatorBridge, null, downloadHandler)
    {
        this.webViewViewModel = webViewViewModel;
        this.sessionCookieFactory = sessionCookieFactory;
        this.abWebExperimentsCookieFactory = abWebExperimentsCookieFactory;

        webViewViewModel.ObserveRefreshRequest.Subscribe(_ => Refresh()).DisposeLaterBy(disposables);
        // The experiments are sent whenever they change; the cookie is read by the page on its next load.
        abWebExperimentSenderViewModel.ObserveAbWebExperimentsChange
            .Subscribe(experiments => SetCookie(webViewViewModel.Url, abWebExperimentsCookieFactory.CreateAbWebExperimentsCookie(experiments)))
            .DisposeLaterBy(disposables);
    }

    public void SetSessionCookie()
    {
        // The session cookie is set for the factory's fetch URI, not for the page URL.
        SetCookie(sessionCookieFactory.UriForFetch.ToString(), sessionCookieFactory.CreateSessionCookie());
    }

    public void Refresh()
    {
        // Requests that arrive before initialization or after disposal are dropped, not queued.
        if (IsBrowserInitialized && !IsDisposed)
        {
            Reload();
        }
    }

    protected override void OnDispose()
    {
        // Ends both subscriptions, so no refresh or cookie write follows disposal.
        disposables.Dispose();
    }

    /// <summary>
    /// The session cookie is set before the page's first load, so the page starts signed in.
    /// </summary>
    protected override void OnBrowserInitialized()
    {
        SetSessionCookie();
    }

    protected override void OnBrowserLoadStart(FrameLoadStartEventArgs e)
    {
        // Each load start reported by the base signals activity, without checking which frame it
        // is.
        webViewViewModel.SignalActivity();
    }

    protected override void OnBrowserLoadEndOk(bool isMainFrame, FrameLoadEndEventArgs e)
    {
        // Only a main-frame success clears the error; a subframe finishing must not hide a failure
        // of the page.
        if (isMainFrame)
        {
            webViewViewModel.LoadErrorMessage = string.Empty;
        }
    }

    /// <summary>
    /// A finished load with a non-OK status changes nothing, so any error message stays as it was.
    /// </summary>
    protected override void OnBrowserLoadEndNotOk(bool isMainFrame, FrameLoadEndEventArgs e)
    {
    }

    protected override void OnBrowserLoadError(LoadErrorEventArgs e)
    {
        // CEF's error text is shown as given, replacing any earlier message.
        webViewViewModel.LoadErrorMessage = e.ErrorText;
    }

    private void SetCookie(string url, ICookie cookie)
    {
        // The app's cookie is copied field by field into a CefSharp Cookie, the type the CEF
        // cookie manager accepts.
        var cefCookie = new Cookie
        {
            Name = cookie.Name,
            Value = cookie.Value,
            Domain = cookie.Domain,
            Path = cookie.Path,
            Secure = cookie.Secure,
            HttpOnly = cookie.HttpOnly,
            Expires = cookie.Expires
        };
        // A false result is only logged by cookie name; the caller goes on, and the page loads
        // without that cookie.
        if (!((IChromiumWebBrowserBase)this).GetCookieManager().SetCookie(url, cefCookie))
        {
            Logger.Warning("Could not set cookie {CookieName}", cookie.Name);
        }
    }
}
