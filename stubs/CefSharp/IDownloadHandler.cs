// Stand-in for CefSharp.IDownloadHandler of the CefSharp package (not served here): asked before a
// download starts and told of its progress.
namespace CefSharp;

public interface IDownloadHandler
{
    bool CanDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, string url, string requestMethod);

    bool OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback);

    void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback);
}
