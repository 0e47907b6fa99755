// Stand-in for CefSharp.Cef of the CefSharp package (not served here): the public entry to start Chromium.
namespace CefSharp;

public static class Cef
{
    public static bool Initialize(CefSettingsBase settings, bool performDependencyCheck) => Core.Cef.Initialize(settings, performDependencyCheck);

    public static bool IsInitialized => Core.Cef.IsInitialized ?? false;

    public static ICookieManager GetGlobalCookieManager() => Core.Cef.GetGlobalCookieManager();
}
