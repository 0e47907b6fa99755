// Stand-in for CefSharp.Enums.DragOperationsMask of the CefSharp package (not served here).
namespace CefSharp.Enums;

[Flags]
public enum DragOperationsMask : uint
{
    None = 0,
    Copy = 1,
    Link = 2,
    Generic = 4,
    Private = 8,
    Move = 16,
    Delete = 32,
    Every = uint.MaxValue
}
