// Stand-in for CefSharp.IBrowser of the CefSharp package (not served here): the native browser a
// handler is called for. The stand-in never creates one.
namespace CefSharp;

public interface IBrowser
{
    IFrame? MainFrame { get; }
}
