using System;
using System.Reactive.Linq;
using DeepL.ViewModels.Installer;

namespace DeepL.Views.Installer;

/// <summary>
/// Extends IAutoRunRepository, so every installer also manages autostart. Callers should check
/// CanRestart before calling Restart. WaitUntilUpdateComplete blocks the caller, while
/// CheckForUpdates returns at once. Completed downloads are reported through
/// ObserveNewVersionDownloaded, so subscribe before checking to avoid missing the notification.
/// </summary>
public interface IInstaller : IAutoRunRepository
{
    /// <summary>
    /// Indicates that the application thinks it was executed for the first time.
    /// </summary>
    bool IsFirstRun { get; }

    /// <summary>
    /// True if an update operation is currently in progress.
    /// </summary>
    bool IsUpdateActive { get; }

    /// <summary>
    /// True if the app can be restarted using <see cref="Restart"/>.
    /// </summary>
    bool CanRestart { get; }

    /// <summary>
    /// Restarts the application.
    /// </summary>
    /// <param name="asAdmin">Request administrative rights for the new process?</param>
    void Restart(bool asAdmin = false);

    /// <summary>
    /// Restarts the application, with administrative rights as the mode says.
    /// </summary>
    void Restart(RestartAdminMode restartAdminMode);

    /// <summary>
    /// Sets up the system after the app was executed for the first time.
    /// </summary>
    void DoFirstRunRoutine();

    /// <summary>
    /// Removes Zero Install when the application is uninstalled.
    /// </summary>
    void OnRemoval();

    /// <summary>
    /// Checks for application updates. Non-blocking.
    /// Non-critical errors will be logged and otherwise suppressed.
    /// </summary>
    void CheckForUpdates();

    /// <summary>
    /// Triggered when a new update was downloaded.
    /// </summary>
    IObservable<NewVersionDownloadedEventArgs> ObserveNewVersionDownloaded { get; }

    /// <summary>
    /// Waits until <see cref="IsUpdateActive"/> is false.
    /// </summary>
    void WaitUntilUpdateComplete();
}
