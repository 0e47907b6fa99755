// Stand-in for CefSharp.IKeyboardHandler of the CefSharp package (not served here): sees the keys
// pressed while the page has the focus.
namespace CefSharp;

public interface IKeyboardHandler
{
    bool OnPreKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode,
        CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut);

    bool OnKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode,
        CefEventFlags modifiers, bool isSystemKey);
}
