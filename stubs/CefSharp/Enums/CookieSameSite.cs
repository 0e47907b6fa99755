// Stand-in for CefSharp.Enums.CookieSameSite of the CefSharp package (not served here).
namespace CefSharp.Enums;

public enum CookieSameSite
{
    Unspecified = 0,
    NoRestriction,
    LaxMode,
    StrictMode
}
