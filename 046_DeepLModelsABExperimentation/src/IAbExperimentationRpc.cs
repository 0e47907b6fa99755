using System;
using System.Collections.Immutable;
using System.Threading.Tasks;

namespace DeepL.Models.ABExperimentation;

/// <summary>
///     Interface to express which A/B test <see cref="IAbExperiment" /> objects should be rendered for the user
///     identified by the current user ID.
/// </summary>
public interface IAbExperimentationRpc
{
    /// <summary>
    ///     Determines which of the local A/B test <see cref="IAbExperiment" /> objects should be rendered for the user
    ///     identified by the current user ID.
    /// </summary>
    /// <exception cref="Utilities.Http.DuplexHttpFaultException">
    ///     Any communication error happened during the request handling.
    ///     Iterate through <see cref="Exception.InnerException" /> in order to find out the reason.
    /// </exception>
    /// <exception cref="OperationCanceledException">Operation canceled by the caller.</exception>
    /// <param name="localExperiments">
    ///     The server will determine actual <see cref="IAbExperiment.Variant" /> information for
    ///     these local variants.
    /// </param>
    /// <param name="instanceId">The application's instance ID of the caller, required by marketing service.</param>
    Task<IImmutableList<IAbExperiment>> GetExperimentsAsync(IImmutableList<IAbExperiment> localExperiments,
        Guid instanceId);
}
