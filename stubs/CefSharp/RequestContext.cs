// Stand-in for CefSharp.RequestContext of the CefSharp package (not served here): keeps the preferences
// set on it.
namespace CefSharp;

public class RequestContext : IRequestContext
{
    private readonly Dictionary<string, object> preferences = new();

    public bool SetPreference(string name, object value, out string error)
    {
        error = string.Empty;
        preferences[name] = value;
        return true;
    }

    public object? GetPreference(string name) => preferences.TryGetValue(name, out var value) ? value : null;
}
