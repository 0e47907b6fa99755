// Stand-in for CefSharp.WinForms.ChromiumWebBrowser of the CefSharp package (not served here): the
// WinForms control showing a page. There is no Chromium: the control is a blank area; it reports itself
// initialized once its window exists, keeps the address it is told to load, its handlers, bound objects
// and preferences, but loads no page, so no load events come and scripts have no page to run in.
using CefSharp.Internals;

namespace CefSharp.WinForms;

public class ChromiumWebBrowser : Control, IWebBrowser
{
    private readonly JavascriptObjectRepository javascriptObjectRepository = new();

    public ChromiumWebBrowser(string address = "", IRequestContext? requestContext = null)
    {
        Address = address;
        RequestContext = requestContext ?? new RequestContext();
    }

    public event EventHandler<LoadErrorEventArgs>? LoadError;
    public event EventHandler<FrameLoadStartEventArgs>? FrameLoadStart;
    public event EventHandler<FrameLoadEndEventArgs>? FrameLoadEnd;
    public event EventHandler? IsBrowserInitializedChanged;

    public string Address { get; private set; }
    public bool IsBrowserInitialized { get; private set; }
    public IBrowserSettings BrowserSettings { get; set; } = new BrowserSettings();
    public IRequestContext RequestContext { get; }
    public IJavascriptObjectRepository JavascriptObjectRepository => javascriptObjectRepository;

    public IRequestHandler? RequestHandler { get; set; }
    public IJsDialogHandler? JsDialogHandler { get; set; }
    public IKeyboardHandler? KeyboardHandler { get; set; }
    public IDragHandler? DragHandler { get; set; }
    public IFocusHandler? FocusHandler { get; set; }
    public IDownloadHandler? DownloadHandler { get; set; }
    public IPermissionHandler? PermissionHandler { get; set; }

    public void Load(string url) => Address = url;

    public void Reload()
    {
    }

    public IFrame? GetMainFrame() => null;

    public ICookieManager GetCookieManager() => Core.Cef.GetGlobalCookieManager();

    public void ExecuteScriptAsync(string script)
    {
    }

    public Task<JavascriptResponse> EvaluateScriptAsync(string script)
        => Task.FromResult(new JavascriptResponse { Success = false, Message = "No page is loaded." });

    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        if (!IsBrowserInitialized)
        {
            IsBrowserInitialized = true;
            IsBrowserInitializedChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
