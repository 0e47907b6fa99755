// Stand-in for CefSharp.IBrowserSettings of the CefSharp package (not served here): settings of one browser.
namespace CefSharp;

public interface IBrowserSettings
{
    uint BackgroundColor { get; set; }
}
