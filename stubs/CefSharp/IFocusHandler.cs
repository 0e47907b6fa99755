// Stand-in for CefSharp.IFocusHandler of the CefSharp package (not served here): asked when the page
// takes or gives the focus.
namespace CefSharp;

public interface IFocusHandler
{
    void OnGotFocus(IWebBrowser chromiumWebBrowser, IBrowser browser);
    bool OnSetFocus(IWebBrowser chromiumWebBrowser, IBrowser browser, CefFocusSource source);
    void OnTakeFocus(IWebBrowser chromiumWebBrowser, IBrowser browser, bool next);
}
