// Stand-in for CefSharp.DraggableRegion of the CefSharp package (not served here): a region of the page
// that drags the window.
namespace CefSharp;

public struct DraggableRegion
{
    public int X { get; set; }
    public int Y { get; set; }
    public int Width { get; set; }
    public int Height { get; set; }
    public bool Draggable { get; set; }
}
