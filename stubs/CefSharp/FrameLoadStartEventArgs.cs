// Stand-in for CefSharp.FrameLoadStartEventArgs of the CefSharp package (not served here): a frame began
// to load. The stand-in loads no page, so it never raises this.
namespace CefSharp;

public class FrameLoadStartEventArgs : EventArgs
{
    public FrameLoadStartEventArgs(IBrowser browser, IFrame frame, string url)
    {
        Browser = browser;
        Frame = frame;
        Url = url;
    }

    public IBrowser Browser { get; }
    public IFrame Frame { get; }
    public string Url { get; }
}
