// Stand-in for CefSharp.CefErrorCode of the CefSharp package (not served here).
namespace CefSharp;

public enum CefErrorCode
{
    None = 0,
    Aborted = -3,
    Failed = -2
}
