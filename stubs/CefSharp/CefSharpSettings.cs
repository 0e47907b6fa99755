// Stand-in for CefSharp.CefSharpSettings of the CefSharp package (not served here): process-wide options.
namespace CefSharp;

public static class CefSharpSettings
{
    public static bool ConcurrentTaskExecution { get; set; }
}
