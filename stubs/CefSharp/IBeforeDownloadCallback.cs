// Stand-in for CefSharp.IBeforeDownloadCallback of the CefSharp package (not served here): lets a
// download go on to the given path.
namespace CefSharp;

public interface IBeforeDownloadCallback : IDisposable
{
    bool IsDisposed { get; }

    void Continue(string downloadPath, bool showDialog);
}
