/*
 * The app's type for CefSharp download handlers; it adds no members.
 */
using CefSharp;

namespace DeepL.Views.Browser.Download;

public interface IDeepLDownloadHandler : IDownloadHandler
{
}
