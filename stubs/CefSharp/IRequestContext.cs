// Stand-in for CefSharp.IRequestContext of the CefSharp package (not served here): the context of a
// browser's requests (preferences such as the proxy).
namespace CefSharp;

public interface IRequestContext
{
    bool SetPreference(string name, object value, out string error);

    object? GetPreference(string name);
}
