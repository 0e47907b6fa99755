// Stand-in for CefSharp.CefEventFlags of the CefSharp package (not served here).
namespace CefSharp;

[Flags]
public enum CefEventFlags : uint
{
    None = 0,
    ShiftDown = 1 << 1,
    ControlDown = 1 << 2,
    AltDown = 1 << 3
}
