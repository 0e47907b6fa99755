// Stand-in for CefSharp.ICookieManager of the CefSharp package (not served here): the browser's cookie
// store.
namespace CefSharp;

public interface ICookieManager : IDisposable
{
    bool SetCookie(string url, Cookie cookie);

    /// <summary>Null url and name delete every cookie; the callback is not called by the stand-in.</summary>
    bool DeleteCookies(string? url = null, string? name = null, object? callback = null);

    IReadOnlyList<Cookie> GetCookies();
}
