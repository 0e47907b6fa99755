using System.Diagnostics;
using System.IO;
using System.Reactive.Linq;
using DeepL.Models.App;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.Installer;

namespace DeepL.Views.Installer;

/// <summary>
/// The app's installer as this build has it: no update feed (the app is installed by copying it), so
/// no update is ever active or downloaded. The first run is marked by a file beside the options; a
/// restart starts the executable again, as administrator when asked.
/// </summary>
internal sealed class Installer : IInstaller, IContainerInstance
{
    private const string firstRunMarker = "first-run-done";

    private readonly ILogger logger;
    private readonly string markerFile;

    public Installer(IAppSpecificPaths appSpecificPaths, ILogger logger)
    {
        this.logger = logger;
        markerFile = Path.Combine(Path.GetDirectoryName(appSpecificPaths.OptionsFile)!, firstRunMarker);
        IsFirstRun = !File.Exists(markerFile);
    }

    public bool IsFirstRun { get; }

    public bool IsUpdateActive => false;

    public bool CanRestart => Environment.ProcessPath is not null;

    public IObservable<NewVersionDownloadedEventArgs> ObserveNewVersionDownloaded => Observable.Never<NewVersionDownloadedEventArgs>();

    public void Restart(bool asAdmin = false) =>
        Restart(asAdmin ? RestartAdminMode.RestartAsAdmin : RestartAdminMode.DoNotRestartAsAdmin);

    public void Restart(RestartAdminMode restartAdminMode)
    {
        var startInfo = new ProcessStartInfo(Environment.ProcessPath!) { UseShellExecute = true };
        if (restartAdminMode == RestartAdminMode.RestartAsAdmin)
        {
            startInfo.Verb = "runas";
        }

        logger.Info("Restarting {Path} ({Mode})", startInfo.FileName, restartAdminMode);
        Process.Start(startInfo);
    }

    public void DoFirstRunRoutine()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(markerFile)!);
        File.WriteAllText(markerFile, DateTimeOffset.Now.ToString("O"));
        logger.Info("First run routine done");
    }

    /// <summary>
    /// Forgets the first run, so a new installation starts as a first run again.
    /// </summary>
    public void OnRemoval()
    {
        if (File.Exists(markerFile))
        {
            File.Delete(markerFile);
        }
    }

    public void CheckForUpdates() => logger.Info("No update feed in this build; no update check");

    public void WaitUntilUpdateComplete()
    {
    }
}
