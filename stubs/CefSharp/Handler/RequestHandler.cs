// Stand-in for CefSharp.Handler.RequestHandler of the CefSharp package (not served here): the base
// request handler whose protected members a handler overrides. By default every navigation goes on.
namespace CefSharp.Handler;

public class RequestHandler : IRequestHandler
{
    bool IRequestHandler.OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
        => OnBeforeBrowse(chromiumWebBrowser, browser, frame, request, userGesture, isRedirect);

    protected virtual bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
        => false;
}
