using System.Globalization;
using System.IO;
using DeepL.Models.App;
using DeepL.Utilities.DI;

namespace DeepL.Views.Browser.Initialization;

/// <summary>
/// Starts the embedded browser once at app start, with its cache and log in the app's data folder
/// and the UI language as its locale.
/// </summary>
public class CefInitializer : IContainerInstance
{
    private readonly ICefWrapper cefWrapper;
    private readonly IAppSpecificPaths appSpecificPaths;

    public CefInitializer(ICefWrapper cefWrapper, IAppSpecificPaths appSpecificPaths)
    {
        this.cefWrapper = cefWrapper;
        this.appSpecificPaths = appSpecificPaths;
    }

    /// <returns>Whether the browser can be used.</returns>
    public bool Initialize()
    {
        string dataFolder = Path.GetDirectoryName(appSpecificPaths.OptionsFile) ?? string.Empty;
        return cefWrapper.Initialize(new CefSettings
        {
            CachePath = Path.Combine(dataFolder, "BrowserCache"),
            LogFileName = Path.Combine(dataFolder, "browser.log"),
            Locale = CultureInfo.CurrentUICulture
        });
    }
}
