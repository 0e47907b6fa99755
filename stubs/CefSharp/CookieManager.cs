// Stand-in for the cookie manager of the CefSharp package (not served here): one in-memory store shared
// by every browser, as CEF's global store is. Cookies are kept by domain, path and name.
namespace CefSharp;

internal sealed class CookieManager : ICookieManager
{
    internal static readonly CookieManager Global = new();

    private readonly List<Cookie> cookies = new();
    private readonly object cookieLock = new();

    public bool SetCookie(string url, Cookie cookie)
    {
        if (!Uri.TryCreate(url, UriKind.Absolute, out _))
        {
            return false;
        }
        lock (cookieLock)
        {
            cookies.RemoveAll(c => c.Domain == cookie.Domain && c.Path == cookie.Path && c.Name == cookie.Name);
            cookies.Add(cookie);
        }
        return true;
    }

    public bool DeleteCookies(string? url = null, string? name = null, object? callback = null)
    {
        string? host = url != null && Uri.TryCreate(url, UriKind.Absolute, out var uri) ? uri.Host : null;
        lock (cookieLock)
        {
            cookies.RemoveAll(c => (host == null || host.EndsWith(c.Domain.TrimStart('.'), StringComparison.OrdinalIgnoreCase))
                                   && (name == null || c.Name == name));
        }
        return true;
    }

    public IReadOnlyList<Cookie> GetCookies()
    {
        lock (cookieLock)
        {
            return cookies.ToList();
        }
    }

    /// <summary>The store is global; disposing a handle to it keeps the cookies.</summary>
    public void Dispose()
    {
    }
}
