using System.Collections.Generic;

namespace DeepL.Models.ABExperimentation;

/// <summary>
/// Holds manual per-experiment overrides that take precedence over server-provided variants, keyed
/// by experiment name.
/// </summary>
public interface IAbFlagSystemOverwriteContainer
{
    /// <summary>
    /// Lists the names of all experiments that currently carry an overwrite.
    /// </summary>
    IReadOnlyList<string> GetOverwrittenNames();

    /// <summary>
    ///     Determines which variant an A/B test overwrite has (if any).
    /// </summary>
    /// <param name="name">Name of the A/B test overwrite.</param>
    /// <returns>The variant.</returns>
    Utilities.ABExperimentation.AbVariant? TryGetOverwriteVariantFor(string name);

    /// <summary>
    ///     Determines which ID an A/B test overwrite has (if any).
    /// </summary>
    /// <param name="name">Name of the A/B test overwrite.</param>
    /// <returns>The ID or -1, if there no ID.</returns>
    int TryGetOverwriteIdFor(string name);

    /// <summary>
    ///     Manually sets an A/B test overwrite.
    /// </summary>
    /// <param name="name">Name of the A/B test to overwrite.</param>
    /// <param name="id">Id of the A/B test to overwrite.</param>
    /// <param name="variant">Variant to report for the A/B test if A/B testing is overwritten and the test is known.</param>
    void Overwrite(string name, int id, Utilities.ABExperimentation.AbVariant variant);

    /// <summary>
    ///     Manually sets an A/B test overwrite, keeping the ID of an existing overwrite.
    /// </summary>
    void Overwrite(string name, Utilities.ABExperimentation.AbVariant variant) => Overwrite(name, TryGetOverwriteIdFor(name), variant);

    /// <summary>
    ///     Resets an A/B test overwrite.
    /// </summary>
    /// <param name="name">Name of the A/B test to be reset.</param>
    void Reset(string name);
}
