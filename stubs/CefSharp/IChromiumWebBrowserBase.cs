// Stand-in for CefSharp.IChromiumWebBrowserBase of the CefSharp package (not served here): what every
// browser control offers. No page is ever loaded, so no load or frame events are raised.
namespace CefSharp;

public interface IChromiumWebBrowserBase : IDisposable
{
    event EventHandler<LoadErrorEventArgs> LoadError;
    event EventHandler<FrameLoadStartEventArgs> FrameLoadStart;
    event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

    string Address { get; }
    bool IsBrowserInitialized { get; }
    IJavascriptObjectRepository JavascriptObjectRepository { get; }

    void Load(string url);
    ICookieManager GetCookieManager();
}
