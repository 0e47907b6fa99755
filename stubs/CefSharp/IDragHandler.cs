// Stand-in for CefSharp.IDragHandler of the CefSharp package (not served here): asked when something is
// dragged onto the page.
using CefSharp.Enums;

namespace CefSharp;

public interface IDragHandler
{
    bool OnDragEnter(IWebBrowser chromiumWebBrowser, IBrowser browser, IDragData dragData, DragOperationsMask mask);

    void OnDraggableRegionsChanged(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IList<DraggableRegion> regions);
}
