/*
 * Starts the embedded Chromium runtime through CefSharp, then reports its state and runs work on
 * its UI thread. Initialize first clears the browser cache. It wipes the whole cache folder when
 * the recorded last-started CEF version differs from the current one. It then maps ICefSettings
 * onto CefSharp settings with fixed command-line switches, starts CEF, and clears cookies on
 * success. IsError is shared state that only ever becomes true after a failure, so Initialize,
 * IsInitialized and StartInUiThreadAsync all short-circuit from then on.
 * DeepLCefBaseTimeConverter, installed by the constructor, converts CEF base time to and from
 * DateTime.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using CefSharp;
using CefSharp.Internals;
using CefSharp.WinForms;
using DeepL.Utilities.DI;
using DeepL.Utilities.FileSystem;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.Browser;
using DeepL.ViewModels.OptionsHandling;
using ILogger = DeepL.Utilities.Logging.ILogger;

namespace DeepL.Views.Browser.Initialization;

internal sealed class CefWrapper : ICefWrapper, IContainerInstance
{
	private readonly ILogger logger;
	private readonly IFileSystem fileSystem;
	private readonly ViewModels.Oidc.IDeepLUserAgentViewModel userAgentViewModel;
	private readonly ICefPathProvider cefPathProvider;
	private readonly ICefLibraryLoader cefLibraryLoader;
	private readonly ICefVersionProvider cefVersionProvider;
	private readonly ICefConfigurationHandlingProxy cefConfigurationHandlingProxy;
	private readonly IReadDeveloperOptionsProxy readDeveloperOptionsProxy;
	private readonly ViewModels.Routing.IServerInformationViewModel serverInformationViewModel;

	public CefWrapper(
		ILogger logger,
		IFileSystem fileSystem,
		ViewModels.Oidc.IDeepLUserAgentViewModel userAgentViewModel,
		ICefPathProvider cefPathProvider,
		ICefLibraryLoader cefLibraryLoader,
		IReadDeveloperOptionsProxy readDeveloperOptionsProxy,
		ViewModels.Routing.IServerInformationViewModel serverInformationViewModel,
		ICefVersionProvider cefVersionProvider,
		ICefConfigurationHandlingProxy cefConfigurationHandlingProxy)
	{
		this.logger = logger;
		this.fileSystem = fileSystem;
		this.userAgentViewModel = userAgentViewModel;
		this.cefPathProvider = cefPathProvider;
		this.cefLibraryLoader = cefLibraryLoader;
		this.readDeveloperOptionsProxy = readDeveloperOptionsProxy;
		this.serverInformationViewModel = serverInformationViewModel;
		this.cefVersionProvider = cefVersionProvider;
		this.cefConfigurationHandlingProxy = cefConfigurationHandlingProxy;

		// Registered through a static CefSharp hook, so the converter applies process-wide, and
		// each new CefWrapper replaces it again.
		CefTimeUtils.UseBaseTimeConveter(new DeepLCefBaseTimeConverter());
	}

	#region ICefWrapper

	public bool IsInitialized => IsInitializedImpl();

	public bool IsError { get; private set; }

	public bool Initialize(ICefSettings cefSettings)
	{

		// Because this return sits outside the try, a refused start also leaves the recorded
		// last-started version unchanged.
		if (this.IsError || cefLibraryLoader.IsError)
		{
			return false;
		}

		try
		{
			string? lastCefVersion = cefConfigurationHandlingProxy.LastStartedCefVersion;
			// A null or empty stored version, as on a first start, counts as unchanged, so only
			// Default/Cache is cleared. Any ordinal difference from CefVersion wipes the whole
			// cache path.
			bool isCefVersionDifferent = !string.IsNullOrEmpty(lastCefVersion) && !string.Equals(lastCefVersion, cefVersionProvider.CefVersion, StringComparison.Ordinal);
			DeleteCefCacheFolder(cefSettings.CachePath, isCefVersionDifferent);

			string cachePath = cefSettings.CachePath;
			CreateCacheFolder(cachePath);

			CefSharp.WinForms.CefSettings cs = new()
			{
				LogFile = cefSettings.LogFileName,
				UncaughtExceptionStackSize = cefSettings.UncaughtExceptionStackSize,
				PersistSessionCookies = cefSettings.PersistSessionCookies,
				CachePath = cachePath,
				ExternalMessagePump = cefSettings.ExternalMessagePump,
				MultiThreadedMessageLoop = cefSettings.MultiThreadedMessageLoop,
				Locale = cefSettings.Locale.Name,
				UserAgent = userAgentViewModel.WithOs
			};

			if (cefSettings.RemoteDebuggingPort is int remoteDebuggingPort)
			{
				cs.RemoteDebuggingPort = remoteDebuggingPort;
			}


			// Process-wide static CefSharp setting; it must be set before Cef.Initialize and
			// affects every browser in the process.
			CefSharpSettings.ConcurrentTaskExecution = true;


			cs.CefCommandLineArgs.Add("disable-gpu");
			cs.CefCommandLineArgs.Add("disable-gpu-compositing");
                    cs.CefCommandLineArgs.Add("enable-begin-frame-scheduling"); 
            cs.CefCommandLineArgs.Add("disable-gpu-vsync"); 
			cs.CefCommandLineArgs.Add("renderer-process-limit", "1");
			cs.CefCommandLineArgs.Add("no-sandbox");
			cs.CefCommandLineArgs.Add("disable-extensions");
			cs.CefCommandLineArgs.Add("disable-pdf-extension");
			cs.CefCommandLineArgs.Add("--disable-pinch");
			cs.CefCommandLineArgs.Add("enable-media-stream");

			if (serverInformationViewModel.RouteServerViewModel != ViewModels.Routing.RouteServerViewModel.Production)
			{
				cs.CefCommandLineArgs.Add("disable-request-handling-for-testing");
			}

			cs.BackgroundColor = cefSettings.BackgroundColor;

			if (!string.IsNullOrEmpty(cefPathProvider.CefBasePath))
			{
				string subprocessPath = Path.Combine(cefPathProvider.CefBasePath, "CefSharp.BrowserSubprocess.exe");
				logger.Debug("Locating BrowserSubprocess.exe at: " + subprocessPath);
				cs.BrowserSubprocessPath = subprocessPath;
			}

			// When SimulateCefError is set, Cef.Initialize is never called and the run is treated
			// exactly like a failed start.
			bool isCefBrowserInitialized =
				!readDeveloperOptionsProxy.SimulateCefError &&
				CefSharp.Cef.Initialize(cs, false);
			IsError = !isCefBrowserInitialized;
			if (!isCefBrowserInitialized)
			{
				logger.Warning("CEFSharp initialization failed.");
			}
			else
			{
				// Clearing all Cookies after Initialization.
				using (var cookieManager = CefSharp.Core.Cef.GetGlobalCookieManager())
				{
					cookieManager.DeleteCookies();
				}
			}

			return isCefBrowserInitialized;
		}
		catch (Exception ex)
		{
			LogCefError(ex);
			return false;
		}
		finally
		{
			// Runs after success, failure and exception alike, so the next start compares against
			// this version even when this start failed.
			cefConfigurationHandlingProxy.LastStartedCefVersion = cefVersionProvider.CefVersion;
		}
	}

	/// <summary>
	/// Any exception is logged and sets IsError, so later checks return false without touching
	/// CefSharp again.
	/// </summary>
	private bool IsInitializedImpl()
	{
		try
		{
			if (IsError)
			{
				return false;
			}

			return IsCefInitialized();
		}
		catch (Exception ex)
		{
			LogCefError(ex);
			return false;
		}
	}

	/// <summary>
	/// Kept out of line so that a failure to resolve CefSharp types surfaces when this method is
	/// JIT-compiled inside the caller's try, not when the caller itself is compiled.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private static bool IsCefInitialized() => CefSharp.Core.Cef.IsInitialized ?? false;

	/// <summary>
	/// Before initialization or after an error, the action is dropped and an already completed task
	/// is returned, so callers cannot tell that it never ran.
	/// </summary>
	public Task StartInUiThreadAsync(System.Action action)
	{
		if (!IsInitialized || IsError)
		{
			return Task.CompletedTask;
		}

		return CefSharp.Core.Cef.UIThreadTaskFactory.StartNew(action);
	}

	#endregion

	/// <summary>
	/// deleteFullCache selects the whole cache path; otherwise only Default/Cache beneath it is
	/// cleared. Failures are only logged as warnings and startup continues.
	/// </summary>
	private void DeleteCefCacheFolder(string cacheBasePath, bool deleteFullCache)
	{
		try
		{
			string cacheFolderName = deleteFullCache
				? cacheBasePath
				: Path.Combine(cacheBasePath, "Default", "Cache");

			if (fileSystem.IsDirectoryExists(cacheFolderName))
			{
				logger.Info($"Deleting old cefsharp cache at {cacheFolderName} (fullDelete={deleteFullCache})");
				fileSystem.DeleteDirectoryContents(cacheFolderName, false);
			}
		}
		catch (Exception ex)
		{
			logger.Warning($"Exception while deleting old cefsharp internal cache: {ex.GetType()} ({ex.Message})");
		}
	}

	private void CreateCacheFolder(string cachePath)
	{
		try
		{
			if (!fileSystem.IsDirectoryExists(cachePath))
			{
				fileSystem.CreateDirectory(cachePath);
			}
		}
		// Do not show any warning in order to not confuse the user; 
		// Continue without any cache
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// CallerMemberName supplies the failing method's name. Setting IsError here makes failures
	/// sticky, because Initialize returns early once it is true and nothing resets it.
	/// </summary>
	private void LogCefError(Exception ex, [CallerMemberName] string? memberName = null)
	{
		logger.Error("Exception in {Class}.{Method}: {Exception}", nameof(CefWrapper), memberName ?? "<unspecified>", ex);
		IsError = true;
	}
}

/// <summary>
/// Converts between CEF base time values and DateTime, using file time from the 1601 epoch with
/// hand-made paths for values outside its range.
/// </summary>
internal sealed class DeepLCefBaseTimeConverter : IBaseTimeConverter
{
	private static readonly DateTime utcWindowsEpoch = DateTime.SpecifyKind(new DateTime(1601, 1, 1), DateTimeKind.Utc);

	public DateTime FromBaseTimeToDateTime(long val)
	{
		// Scaling by 10 turns val into 100-nanosecond file-time ticks; for example, val = 5
		// becomes 50 ticks, which is 5 microseconds after the epoch.
		long valueFileTime = val * 10;
		// Values above the fixed upper limit are clamped to DateTime.MaxValue instead of being
		// passed to FromFileTime.
		if (valueFileTime > 2650467743999999999L)
		{
			return DateTime.MaxValue;
		}
		//this errors if it's before 1/1/1600
		if (valueFileTime < 0)
		{
			// FromFileTime rejects negative input, so a fixed offset moves it onto the DateTime
			// tick scale by hand; results at or below zero clamp to MinValue.
			long valueUtc = valueFileTime + 504911232000000000L;
			if (valueUtc <= 0)
			{
				return DateTime.MinValue.ToLocalTime();
			}

			return new DateTime(valueUtc, DateTimeKind.Utc).ToLocalTime();
		}

		return DateTime.FromFileTime(valueFileTime);
	}

	public long FromDateTimeToBaseTime(DateTime dateTime)
	{
		// The value is converted to UTC first, so the epoch comparison and both results do not
		// depend on the input's Kind.
		var dateTimeInUtc = dateTime.ToUniversalTime();
		// ToFileTimeUtc throws for dates before 1601, so those dates are computed from raw ticks.
		// Dividing by 10 reverses the scaling above and truncates toward zero, dropping any
		// sub-microsecond part.
		if (dateTimeInUtc < utcWindowsEpoch)
		{
			// 1/1/1601 is the Windows epoch
			return (dateTimeInUtc.Ticks - 504911232000000000L) / 10;
		}
		return dateTimeInUtc.ToFileTimeUtc() / 10;
	}
}
