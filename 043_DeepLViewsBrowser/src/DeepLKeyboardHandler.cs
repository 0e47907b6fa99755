using System.Windows.Input;
using CefSharp;

namespace DeepL.Views.Browser;

/// <summary>
/// Hands Escape, pressed while the page has the focus, on to the window too, so the window's own
/// key handling (e.g. closing) still works.
/// </summary>
public class DeepLKeyboardHandler : IKeyboardHandler
{
    private const int escapeKeyCode = 0x1B;

    private readonly IDeepLBrowser browser;

    public DeepLKeyboardHandler(IDeepLBrowser browser)
    {
        this.browser = browser;
    }

    public bool OnPreKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode,
        CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut) => false;

    public bool OnKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode,
        CefEventFlags modifiers, bool isSystemKey)
    {
        if (windowsKeyCode == escapeKeyCode && type is KeyType.RawKeyDown or KeyType.KeyUp)
        {
            this.browser.RaiseKeyEvent(Key.Escape, type == KeyType.KeyUp ? Keyboard.KeyUpEvent : Keyboard.KeyDownEvent);
        }
        // The page still gets every key.
        return false;
    }
}
