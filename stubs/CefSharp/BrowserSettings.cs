// Stand-in for CefSharp.BrowserSettings of the CefSharp package (not served here).
namespace CefSharp;

public class BrowserSettings : IBrowserSettings
{
    public uint BackgroundColor { get; set; }
}
