// Stand-in for CefSharp.CefSettingsBase of the CefSharp package (not served here): the settings Chromium
// starts with.
namespace CefSharp;

/// <summary>
/// Properties here only keep values. In CefSharp they are written into the native CEF settings that
/// Cef.Initialize hands to Chromium.
/// </summary>
public abstract class CefSettingsBase
{
    public string LogFile { get; set; } = string.Empty;
    public int UncaughtExceptionStackSize { get; set; }
    public bool PersistSessionCookies { get; set; }
    public string CachePath { get; set; } = string.Empty;
    public bool ExternalMessagePump { get; set; }
    public bool MultiThreadedMessageLoop { get; set; } = true;
    public string Locale { get; set; } = "en-US";
    public string UserAgent { get; set; } = string.Empty;
    public int RemoteDebuggingPort { get; set; }
    public uint BackgroundColor { get; set; }
    public string BrowserSubprocessPath { get; set; } = string.Empty;
    public CommandLineArgDictionary CefCommandLineArgs { get; } = new();
}
