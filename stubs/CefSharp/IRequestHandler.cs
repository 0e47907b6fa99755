// Stand-in for CefSharp.IRequestHandler of the CefSharp package (not served here): asked before each
// navigation of a page. Returning true cancels the navigation.
namespace CefSharp;

public interface IRequestHandler
{
    bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect);
}
