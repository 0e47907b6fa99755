using System.Collections.Generic;
using System.Collections.Immutable;

namespace DeepL.Models.ABExperimentation;

/// <summary>
/// Reports which experiments the application implements and the variant currently chosen for each
/// name.
/// </summary>
public interface IAbManageChoosers
{
    /// <summary>
    ///     A list of A/B test names the application has implementations for.
    /// </summary>
    IReadOnlyList<string> ImplementedNames { get; }

    /// <summary>
    ///     Current choices of the application.
    /// </summary>
    IImmutableDictionary<string, Utilities.ABExperimentation.AbVariant> CurrentChoices { get; }

    /// <summary>
    ///     Whether each implemented A/B test may change its variant while the application runs.
    /// </summary>
    IImmutableDictionary<string, bool> CurrentFlexibilities { get; }
}
