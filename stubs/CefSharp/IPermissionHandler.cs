// Stand-in for CefSharp.IPermissionHandler of the CefSharp package (not served here): asked when a page
// wants a permission (microphone, …). No page asks here, so it has no members the program calls.
namespace CefSharp;

public interface IPermissionHandler
{
}
