// Stand-in for CefSharp.CefFocusSource of the CefSharp package (not served here).
namespace CefSharp;

public enum CefFocusSource
{
    FocusSourceNavigation = 0,
    FocusSourceSystem
}
