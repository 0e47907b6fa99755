/*
 * Fixes the initial server-fetch wait at 2,000 ms, two seconds, for AbManageExperiments
 * construction.
 */
using System;
using DeepL.Utilities.DI;

namespace DeepL.Models.ABExperimentation;

internal class AbManageExperimentsConfiguration : IAbManageExperimentsConfiguration
{
    public TimeSpan TimeoutForInitialOriginalExperimentsFetch => TimeSpan.FromMilliseconds(2_000);
}
