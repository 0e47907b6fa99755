// Stand-in for CefSharp.Internals.JavascriptObjectRepository of the CefSharp package (not served here):
// keeps the bound objects by name; with no page, nothing calls them.
namespace CefSharp.Internals;

public class JavascriptObjectRepository : IJavascriptObjectRepository
{
    private readonly Dictionary<string, object> objects = new();

    public void Register(string name, object objectToBind, bool isAsync = false)
    {
        if (objects.ContainsKey(name))
        {
            throw new ArgumentException($"Object '{name}' has already been registered.", nameof(name));
        }
        objects[name] = objectToBind;
    }

    public bool IsBound(string name) => objects.ContainsKey(name);
}
