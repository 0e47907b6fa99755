// Stand-in for CefSharp.Cookie of the CefSharp package (not served here): a cookie of the browser's store.
using CefSharp.Enums;

namespace CefSharp;

public sealed class Cookie
{
    public string Name { get; set; } = string.Empty;
    public string Value { get; set; } = string.Empty;
    public string Domain { get; set; } = string.Empty;
    public string Path { get; set; } = string.Empty;
    public bool Secure { get; set; }
    public bool HttpOnly { get; set; }
    public DateTime? Expires { get; set; }
    public CookieSameSite SameSite { get; set; }
}
