using System;
using System.IO;
using CefSharp;
using DeepL.ViewModels.Translator.Browser;

namespace DeepL.Views.Browser.Download;

/// <summary>
/// Saves the page's downloads (asking where, starting in the user's Downloads folder) and reports
/// them to the download view model, which notifies when they end.
/// </summary>
internal class DeepLDownloadHandler : IDeepLDownloadHandler
{
    private readonly IWebDownloadViewModel webDownloadViewModel;

    public DeepLDownloadHandler(IWebDownloadViewModel webDownloadViewModel)
    {
        this.webDownloadViewModel = webDownloadViewModel;
    }

    public bool CanDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, string url, string requestMethod) => true;

    public bool OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback)
    {
        if (callback.IsDisposed)
        {
            return false;
        }
        using (callback)
        {
            string downloads = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");
            callback.Continue(Path.Combine(downloads, downloadItem.SuggestedFileName), showDialog: true);
        }
        return true;
    }

    /// <summary>
    /// The full path is known once the user chose it; each download is reported started once, and
    /// finished or failed once.
    /// </summary>
    public void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback)
    {
        string fullPath = downloadItem.FullPath;
        if (string.IsNullOrEmpty(fullPath))
        {
            return;
        }
        if (downloadItem.IsComplete)
        {
            webDownloadViewModel.DownloadFinished(fullPath);
        }
        else if (downloadItem.IsCancelled)
        {
            webDownloadViewModel.DownloadFailed(fullPath);
        }
        else if (downloadItem.IsInProgress && !webDownloadViewModel.IsDownloading(fullPath))
        {
            webDownloadViewModel.DownloadStarted(fullPath);
        }
    }
}
