// Stand-in for CefSharp.Core.Cef of the CefSharp package (not served here): starting Chromium. There is no
// Chromium here: Initialize keeps the settings and marks the stand-in started once, the cookie store is
// in memory, and work for the browser UI thread runs on the thread pool.
namespace CefSharp.Core;

public static class Cef
{
    private static readonly object initLock = new();

    /// <summary>Null until Initialize was called, as in CefSharp.</summary>
    public static bool? IsInitialized { get; private set; }

    public static CefSettingsBase? Settings { get; private set; }

    public static TaskFactory UIThreadTaskFactory { get; } = new(TaskScheduler.Default);

    public static bool Initialize(CefSettingsBase settings, bool performDependencyCheck)
    {
        lock (initLock)
        {
            // Chromium can be started once per process.
            if (IsInitialized == true)
            {
                return false;
            }
            Settings = settings;
            IsInitialized = true;
            return true;
        }
    }

    public static ICookieManager GetGlobalCookieManager() => CookieManager.Global;
}
