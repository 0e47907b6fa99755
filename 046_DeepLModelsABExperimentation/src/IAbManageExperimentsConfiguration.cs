using System;

namespace DeepL.Models.ABExperimentation;

/// <summary>
///     Configuration for the A/B test management concerning the backend interaction.
/// </summary>
public interface IAbManageExperimentsConfiguration
{
    /// <summary>
    ///     Timeout for requests to get A/B test options from the backend on application startup.
    /// </summary>
    TimeSpan TimeoutForInitialOriginalExperimentsFetch { get; }
}
