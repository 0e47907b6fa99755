// Stand-in for CefSharp.IJsDialogCallback of the CefSharp package (not served here): answers a page's
// dialog.
namespace CefSharp;

public interface IJsDialogCallback
{
    void Continue(bool success, string userInput);
}
