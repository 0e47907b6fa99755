// Stand-in for CefSharp.KeyType of the CefSharp package (not served here).
namespace CefSharp;

public enum KeyType
{
    RawKeyDown,
    KeyDown,
    KeyUp,
    Char
}
