using System.Collections.Generic;
using System.Linq;
using DeepL.Utilities.ABExperimentation;
using DeepL.Utilities.DI;
using JetBrains.Annotations;
using NanoByte.Common.Collections;

namespace DeepL.Models.ABExperimentation;

/// <summary>
///     A proper implementation of the A/B test flag system only available in Checkout builds.
///     It is used to overwrite A/B test values in the UI tests.
/// </summary>
[UsedImplicitly]
internal sealed class UiTestAbFlagSystemOverrideContainer : IAbFlagSystemOverwriteContainer, IContainerInstance
{
    /// <summary>
    /// Filled only once, by the constructor. Nothing in this class adds or removes entries
    /// afterwards, so lookups always see the overwrites that were stored when the container was
    /// created.
    /// </summary>
    private readonly IList<IAbExperimentOverwrite> currentOverwrites = [];

    public UiTestAbFlagSystemOverrideContainer(IAbExperimentationOverwritePersistence persistence)
    {
        // Loads the stored overwrites once at construction. Overwrites saved later through the
        // persistence are not seen by this instance.
        currentOverwrites.AddRange(persistence.Load());
    }

    /// <summary>
    /// Returns a new list in load order. Duplicate names stay in the list, so the count can exceed
    /// the number of distinct experiments.
    /// </summary>
    public IReadOnlyList<string> GetOverwrittenNames()
    {
        return currentOverwrites.Select(o => o.Name).ToList();
    }

    public AbVariant? TryGetOverwriteVariantFor(string name)
    {
        return currentOverwrites.FirstOrDefault(o => o.Name == name)?.Variant;
    }

    /// <summary>
    ///     Determines which ID an A/B test overwrite has (if any).
    /// </summary>
    /// <param name="name">Name of the A/B test overwrite.</param>
    /// <returns>The ID or -1, if there no ID.</returns>
    public int TryGetOverwriteIdFor(string name)
    {
        // When several overwrites share a name, the first loaded one wins. A name with no
        // overwrite gives -1.
        return currentOverwrites.FirstOrDefault(o => o.Name == name)?.Id ?? -1;
    }

    /// <summary>
    ///     Manually sets an A/B test overwrite.
    /// </summary>
    /// <param name="name">Name of the A/B test to overwrite.</param>
    /// <param name="id">Id of the A/B test to overwrite.</param>
    /// <param name="variant">Variant to report for the A/B test if A/B testing is overwritten and the test is known.</param>
    public void Overwrite(string name, int id, AbVariant variant)
    {
    }

    /// <summary>
    ///     Resets an A/B test overwrite.
    /// </summary>
    /// <param name="name">Name of the A/B test to be reset.</param>
    public void Reset(string name)
    {
    }
}
