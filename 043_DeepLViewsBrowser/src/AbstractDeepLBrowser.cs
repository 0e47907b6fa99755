/*
 * Extends ChromiumWebBrowser: it installs the handlers it is given, tracks a BrowserStatus for the
 * main frame from the load events, and passes every event on to abstract hooks a subclass
 * implements. The status starts as Waiting for the view model's URL and becomes Waiting again at
 * each main-frame load start. It then turns Active or Error on load end, or Error on a load error,
 * and each change raises BrowserStatusChanged. When the native browser reports it is initialized,
 * the proxy is applied before the subclass's initialization hook runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CefSharp;
using CefSharp.WinForms;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Browser;
using DeepL.ViewModels.Proxy;
using DeepL.ViewModels.Translator;
using DeepL.Views.Browser.Download;
using DeepL.Views.Browser.Initialization;

namespace DeepL.Views.Browser;

/// <summary>
/// Base of the app's browser controls: loads the view model's page with the app's handlers, binds
/// the page bridge, keeps the load status and hands the load events to the subclass.
/// </summary>
public abstract class AbstractDeepLBrowser : ChromiumWebBrowser, IDeepLBrowser
{
    private readonly ICefWrapper cefWrapper;
    private readonly IInstanceProxyHandlingViewModel instanceProxyHandlingViewModel;
    private readonly IHaveMainScheduler haveMainScheduler;

    protected AbstractDeepLBrowser(
        IBrowserViewModel browserViewModel,
        ICefWrapper cefWrapper,
        IInstanceProxyHandlingViewModel instanceProxyHandlingViewModel,
        ILogger logger,
        IHaveMainScheduler haveMainScheduler,
        IDeepLRequestHandler requestHandler,
        IDeepLDialogHandler dialogHandler,
        Func<IDeepLBrowser, DeepLKeyboardHandler> keyboardHandlerFactory,
        IJavascriptBridge appBridge,
        IDeepLPermissionHandler? permissionHandler,
        IDeepLDownloadHandler? downloadHandler)
        : base(browserViewModel.Url)
    {
        this.cefWrapper = cefWrapper;
        this.instanceProxyHandlingViewModel = instanceProxyHandlingViewModel;
        this.haveMainScheduler = haveMainScheduler;
        Logger = logger;
        // BrowserStatus has a value before the first load event arrives.
        BrowserStatus = BrowserStatus.CreateWaiting(browserViewModel.Url);

        // The logger is set on the request handler before the handler is installed, so the handler
        // can log from the first request on.
        requestHandler.Logger = logger;
        RequestHandler = requestHandler;
        JsDialogHandler = dialogHandler;
        // The keyboard handler is built from this browser instance, so it can call back into it.
        KeyboardHandler = keyboardHandlerFactory(this);
        // The permission and download handlers may be null, in which case CefSharp keeps its
        // default behaviour.
        PermissionHandler = permissionHandler;
        DownloadHandler = downloadHandler;

        IsBrowserInitializedChanged += (_, _) =>
        {
            // The event reports changes in either direction; only the change to initialized
            // applies the proxy and calls the hook.
            if (IsBrowserInitialized)
            {
                ApplyProxy();
                OnBrowserInitialized();
            }
        };
        FrameLoadStart += (_, e) =>
        {
            // e.Frame?.IsMain != false is true for the main frame and also when Frame is null, so
            // a load event without a frame counts as the main frame's.
            if (e.Frame?.IsMain != false)
            {
                SetBrowserStatus(BrowserStatus.CreateWaiting(e.Url));
            }
            OnBrowserLoadStart(e);
        };
        FrameLoadEnd += (_, e) =>
        {
            bool isMainFrame = e.Frame?.IsMain != false;
            // Codes 200 to 399 count as success, so redirects are OK; a 404, for example, gives an
            // Error status with the text HTTP 404.
            bool isOk = e.HttpStatusCode is >= 200 and < 400;
            if (isMainFrame)
            {
                SetBrowserStatus(isOk ? BrowserStatus.CreateActive(e.Url) : BrowserStatus.CreateError(e.Url, $"HTTP {e.HttpStatusCode}"));
            }
            if (isOk)
            {
                OnBrowserLoadEndOk(isMainFrame, e);
            }
            else
            {
                OnBrowserLoadEndNotOk(isMainFrame, e);
            }
        };
        LoadError += (_, e) =>
        {
            // An aborted load (e.g. a download or a new navigation) is no error of the page.
            if (e.ErrorCode == CefErrorCode.Aborted)
            {
                return;
            }
            if (e.Frame?.IsMain != false)
            {
                SetBrowserStatus(BrowserStatus.CreateError(e.FailedUrl, e.ErrorText));
            }
            // Errors in subframes also reach the hook but leave the status unchanged.
            OnBrowserLoadError(e);
        };

        // Bound last, so the bridge sees the status changes from the first load on.
        appBridge.BindToBrowser(this);
    }

    protected ILogger Logger { get; }

    public BrowserStatus BrowserStatus { get; private set; }

    public event EventHandler<BrowserStatusChangedEventArgs>? BrowserStatusChanged;

    public async Task<ViewModels.Translator.JavascriptResponse> EvaluateJavaScriptAsync(string script)
    {
        // Awaits the script's result in the page and copies over only Message, Success and Result;
        // the ! lets a null Result through, as a failed script may give.
        CefSharp.JavascriptResponse response = await EvaluateScriptAsync(script);
        return new ViewModels.Translator.JavascriptResponse(response.Message, response.Success, response.Result!);
    }

    public Task ExecuteJavaScriptAsync(string script)
    {
        // The call is skipped silently before initialization or after disposal. The script is
        // started but not awaited, so the returned task completes without waiting for it.
        if (IsBrowserInitialized && !IsDisposed)
        {
            ExecuteScriptAsync(script);
        }
        return Task.CompletedTask;
    }

    public void RegisterJavaScriptRepository(string name, object objectToBind, bool isAsync = true)
    {
        // isAsync selects CefSharp's asynchronous binding, whose methods return promises in
        // JavaScript.
        JavascriptObjectRepository.Register(name, objectToBind, isAsync);
    }

    /// <summary>
    /// Raises the key event on the active window of the app, on the main scheduler.
    /// </summary>
    public void RaiseKeyEvent(Key key, RoutedEvent routedEvent)
    {
        // WPF windows may only be used on their own thread, so the lookup and the raise run as
        // scheduled work.
        haveMainScheduler.MainScheduler.Schedule(() =>
        {
            // Targets the app's active WPF window, not this control; if there is no application,
            // no active window, or a window not yet presented, nothing is raised.
            Window? window = System.Windows.Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
            if (window != null && PresentationSource.FromVisual(window) is { } source)
            {
                // Sent from the primary keyboard with timestamp 0; setting RoutedEvent (for
                // example KeyDown) decides which handlers receive it.
                window.RaiseEvent(new System.Windows.Input.KeyEventArgs(Keyboard.PrimaryDevice, source, 0, key) { RoutedEvent = routedEvent });
            }
        });
    }

    protected abstract void OnDispose();

    protected abstract void OnBrowserInitialized();

    protected abstract void OnBrowserLoadStart(FrameLoadStartEventArgs e);

    protected abstract void OnBrowserLoadEndOk(bool isMainFrame, FrameLoadEndEventArgs e);

    protected abstract void OnBrowserLoadEndNotOk(bool isMainFrame, FrameLoadEndEventArgs e);

    protected abstract void OnBrowserLoadError(LoadErrorEventArgs e);

    protected override void Dispose(bool disposing)
    {
        // OnDispose runs only on an explicit dispose, and before the base class tears down the
        // browser, so the subclass can still reach it.
        if (disposing)
        {
            OnDispose();
        }
        base.Dispose(disposing);
    }

    private void SetBrowserStatus(BrowserStatus browserStatus)
    {
        // The property is set before the event fires, so handlers that read BrowserStatus see the
        // new value.
        BrowserStatus = browserStatus;
        BrowserStatusChanged?.Invoke(this, new BrowserStatusChangedEventArgs(browserStatus));
    }

    /// <summary>
    /// The proxy is a preference of the browser's request context, set on the browser UI thread.
    /// </summary>
    private void ApplyProxy()
    {
        // Without the proxy option nothing is set, and the request context keeps its own settings.
        if (!instanceProxyHandlingViewModel.UseProxyInWebView)
        {
            return;
        }
        // The server string is built on the calling thread and captured by the queued work.
        string proxyServer = instanceProxyHandlingViewModel.BuildProxyServerString();
        cefWrapper.StartInUiThreadAsync(() =>
        {
            // fixed_servers selects an explicit server list. The queued work is not awaited, and a
            // refused preference is only logged.
            var proxy = new Dictionary<string, object> { ["mode"] = "fixed_servers", ["server"] = proxyServer };
            if (!RequestContext.SetPreference("proxy", proxy, out string error))
            {
                Logger.Warning("Could not set the browser proxy: {Error}", error);
            }
        });
    }
}
