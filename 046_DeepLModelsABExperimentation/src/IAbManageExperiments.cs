using System;
using System.Collections.Immutable;
using System.Threading.Tasks;

namespace DeepL.Models.ABExperimentation;

/// <summary>
///     Manages a list of <see cref="IAbExperiment" />s in both local and updated sense.
/// </summary>
public interface IAbManageExperiments
{
    /// <summary>
    ///     A list of <see cref="IAbExperiment" />s currently in use.
    /// </summary>
    IImmutableList<IAbExperiment> ExperimentsInApp { get; }

    /// <summary>
    ///     A list of <see cref="IAbExperiment" />s originally loaded from disk on start of the application.
    /// </summary>
    IImmutableList<IAbExperiment> OriginalExperiments { get; }

    /// <summary>
    ///     The variant of the given A/B test original value. Null when A/B test hasn't been set before for the current user.
    /// </summary>
    Utilities.ABExperimentation.AbVariant? TryGetOriginalVariant(string name);

    /// <summary>
    ///     Schedules a task that checks for new experiment configurations for the current user. Makes use of
    ///     <see cref="IAbExperimentationRpc" />.
    /// </summary>
    /// <exception cref="Utilities.Http.DuplexHttpFaultException">
    ///     Any communication error happened during the request handling.
    ///     Iterate through <see cref="Exception.InnerException" /> in order to find out the reason.
    /// </exception>
    /// <exception cref="OperationCanceledException">Operation canceled by the caller.</exception>
    [Obsolete("Should not be used. Temporary deactivated for SRM investigation.")]
    Task UpdateAsync();
}
