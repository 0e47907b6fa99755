// Stand-in for CefSharp.WinForms.Internals.DefaultFocusHandler of the CefSharp package (not served here):
// the WinForms browser's focus handling. Focus requests are allowed; focus leaving the page needs no work
// from this base.
namespace CefSharp.WinForms.Internals;

public class DefaultFocusHandler : IFocusHandler
{
    public virtual void OnGotFocus(IWebBrowser chromiumWebBrowser, IBrowser browser)
    {
    }

    public virtual bool OnSetFocus(IWebBrowser chromiumWebBrowser, IBrowser browser, CefFocusSource source) => false;

    public virtual void OnTakeFocus(IWebBrowser chromiumWebBrowser, IBrowser browser, bool next)
    {
    }
}
