// Stand-in for CefSharp.FrameLoadEndEventArgs of the CefSharp package (not served here): a frame finished
// loading. The stand-in loads no page, so it never raises this.
namespace CefSharp;

public class FrameLoadEndEventArgs : EventArgs
{
    public FrameLoadEndEventArgs(IBrowser browser, IFrame frame, string url, int httpStatusCode)
    {
        Browser = browser;
        Frame = frame;
        Url = url;
        HttpStatusCode = httpStatusCode;
    }

    public IBrowser Browser { get; }
    public IFrame Frame { get; }
    public string Url { get; }
    public int HttpStatusCode { get; }
}
