// Stand-in for CefSharp.IJsDialogHandler of the CefSharp package (not served here): asked when page
// script opens an alert, confirm or prompt. Returning false leaves the default dialog.
namespace CefSharp;

public interface IJsDialogHandler
{
    bool OnJSDialog(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, CefJsDialogType dialogType,
        string messageText, string defaultPromptText, IJsDialogCallback callback, ref bool suppressMessage);
}
