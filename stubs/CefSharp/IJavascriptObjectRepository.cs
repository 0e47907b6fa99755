// Stand-in for CefSharp.IJavascriptObjectRepository of the CefSharp package (not served here): the .NET
// objects page script may call, by name.
namespace CefSharp;

public interface IJavascriptObjectRepository
{
    void Register(string name, object objectToBind, bool isAsync = false);

    bool IsBound(string name);
}
