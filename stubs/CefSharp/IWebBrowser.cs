// Stand-in for CefSharp.IWebBrowser of the CefSharp package (not served here): the browser with its
// handlers and script calls. Without a page, scripts have nowhere to run.
namespace CefSharp;

public interface IWebBrowser : IChromiumWebBrowserBase
{
    IRequestHandler? RequestHandler { get; set; }
    IJsDialogHandler? JsDialogHandler { get; set; }
    IKeyboardHandler? KeyboardHandler { get; set; }
    IDragHandler? DragHandler { get; set; }
    IFocusHandler? FocusHandler { get; set; }
    IDownloadHandler? DownloadHandler { get; set; }
    IPermissionHandler? PermissionHandler { get; set; }

    IFrame? GetMainFrame();
    void Reload();
    void ExecuteScriptAsync(string script);
    Task<JavascriptResponse> EvaluateScriptAsync(string script);
}
