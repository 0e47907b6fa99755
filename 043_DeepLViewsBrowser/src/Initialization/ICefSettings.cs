/*
 * Holds the init-only startup options that CefWrapper.Initialize copies into CefSharp's own
 * settings, with defaults for anything the caller leaves unset. CachePath also drives the cache
 * deletion and creation that run before CEF starts.
 */
using System.Globalization;

namespace DeepL.Views.Browser.Initialization;

public class CefSettings : ICefSettings
{
	public string LogFileName { get; init; } = string.Empty;

	public int UncaughtExceptionStackSize { get; init; } = 10;

	/// <summary>
	/// Null leaves CefSharp's remote debugging port unset; any value is copied over unchanged.
	/// </summary>
	public int? RemoteDebuggingPort { get; init; }

	public bool PersistSessionCookies { get; init; } = true;

	public string CachePath { get; init; } = string.Empty;

	public bool ExternalMessagePump { get; init; }

	public bool MultiThreadedMessageLoop { get; init; } = true;

	public CultureInfo Locale { get; init; } = CultureInfo.InvariantCulture;

	public uint BackgroundColor { get; init; }
}

public interface ICefSettings
{
	string LogFileName { get; }
	int UncaughtExceptionStackSize { get; }
	int? RemoteDebuggingPort { get; }
	bool PersistSessionCookies { get; }
	string CachePath { get; }
	bool ExternalMessagePump { get; }
	bool MultiThreadedMessageLoop { get; }
	CultureInfo Locale { get; }
	uint BackgroundColor { get; }
}
