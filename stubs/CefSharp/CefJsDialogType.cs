// Stand-in for CefSharp.CefJsDialogType of the CefSharp package (not served here).
namespace CefSharp;

public enum CefJsDialogType
{
    Alert,
    Confirm,
    Prompt
}
