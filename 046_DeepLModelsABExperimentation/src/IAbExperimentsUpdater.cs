using System;
using System.Reactive;
using System.Threading.Tasks;

namespace DeepL.Models.ABExperimentation;

/// <summary>
///     Periodically updates <see cref="IAbExperiment" />s during app runtime. An update notifies through event
///     subscription.
/// </summary>
[Obsolete("Should not be used. Temporary deactivated for SRM investigation.")]
public interface IAbExperimentsUpdater
{
    /// <summary>
    ///     Toggles auto update of the updater. Useful for runtime disabling from settings or
    ///     disabling for tests.
    ///     Use <see cref="Refresh" /> for manual resetting during runtime.
    /// </summary>
    bool IsAutoUpdateActive { get; set; }

    /// <summary>
    ///     Updates were executed through this event.
    /// </summary>
    IObservable<Unit> ObserveUpdates { get; }

    /// <summary>
    ///     Updates the inner <see cref="IAbExperiment" /> entities.
    /// </summary>
    /// <exception cref="Utilities.Http.DuplexHttpFaultException">
    ///     Any communication error happened during the request handling.
    ///     Iterate through <see cref="Exception.InnerException" /> in order to find out the reason.
    /// </exception>
    /// <exception cref="OperationCanceledException">Operation canceled by the caller.</exception>
    Task UpdateAsync();

    /// <summary>
    ///     Restarts the underlying refreshment timer to zero. This means that
    ///     any unfinished update execution has to be finished until the timer will tick out at the earliest.
    /// </summary>
    void Refresh();
}
