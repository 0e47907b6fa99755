// Stand-in for CefSharp.IDownloadItemCallback of the CefSharp package (not served here): controls a
// running download.
namespace CefSharp;

public interface IDownloadItemCallback : IDisposable
{
    void Cancel();
}
