// Stand-in for CefSharp.DownloadItem of the CefSharp package (not served here): the state of a download.
namespace CefSharp;

public sealed class DownloadItem
{
    public int Id { get; set; }
    public string Url { get; set; } = string.Empty;
    public string SuggestedFileName { get; set; } = string.Empty;
    public string FullPath { get; set; } = string.Empty;
    public bool IsInProgress { get; set; }
    public bool IsComplete { get; set; }
    public bool IsCancelled { get; set; }
}
