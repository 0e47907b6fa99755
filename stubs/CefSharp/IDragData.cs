// Stand-in for CefSharp.IDragData of the CefSharp package (not served here): what is being dragged.
namespace CefSharp;

public interface IDragData
{
    IList<string> FilePaths { get; }
}
