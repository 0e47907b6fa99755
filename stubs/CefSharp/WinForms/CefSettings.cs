// Stand-in for CefSharp.WinForms.CefSettings of the CefSharp package (not served here).
namespace CefSharp.WinForms;

public class CefSettings : CefSettingsBase
{
}
