using CefSharp;
using DeepL.Utilities.Logging;

namespace DeepL.Views.Browser;

/// <summary>
/// Base of the app's request handlers; by default every navigation goes on.
/// </summary>
public abstract class AbstractDeepLRequestHandler : CefSharp.Handler.RequestHandler, IDeepLRequestHandler
{
    public ILogger Logger { get; set; } = null!;

    protected override bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
        => false;
}
