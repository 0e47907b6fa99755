/*
 * Holds user overwrites of experiment variants in memory. They are loaded from persistence once at
 * construction, and the full list is saved after every change. Names are matched with exact,
 * case-sensitive equality, and the first match wins.
 */
using System.Collections.Generic;
using System.Linq;
using DeepL.Utilities.ABExperimentation;
using DeepL.Utilities.DI;
using NanoByte.Common.Collections;

namespace DeepL.Models.ABExperimentation;

internal sealed class AbFlagSystemOverwriteContainer : IAbFlagSystemOverwriteContainer
{
    public AbFlagSystemOverwriteContainer(IAbExperimentationOverwritePersistence persistence)
    {
        this.persistence = persistence;
        // Persisted overwrites are read only here, so later changes made to the store from
        // elsewhere aren't picked up.
        currentOverwrites.AddRange(persistence.Load());
    }

    public IReadOnlyList<string> GetOverwrittenNames() => currentOverwrites.Select(o => o.Name).ToList();

    private readonly IList<IAbExperimentOverwrite> currentOverwrites = [];

    private readonly IAbExperimentationOverwritePersistence persistence;

    public AbVariant? TryGetOverwriteVariantFor(string name) => currentOverwrites.FirstOrDefault(o => o.Name == name)?.Variant;

    /// <summary>
    /// Returns -1 when no overwrite has this name.
    /// </summary>
    public int TryGetOverwriteIdFor(string name)
        => currentOverwrites.FirstOrDefault(o => o.Name == name)?.Id
        ?? -1;

    /// <summary>
    /// An existing overwrite only gets the new variant. The id passed here is used only when the
    /// entry is new.
    /// </summary>
    public void Overwrite(string name, int id, AbVariant variant)
    {
        var currentOverwrite = currentOverwrites.FirstOrDefault(o => o.Name == name);

        if (currentOverwrite is not null)
        {
            currentOverwrite.Variant = variant;
        }
        else
        {
            currentOverwrites.Add(new AbExperimentOverwrite(name, id, variant));
        }

        persistence.Save(currentOverwrites);
    }

    /// <summary>
    /// Unknown names are ignored, and nothing is saved in that case.
    /// </summary>
    public void Reset(string name)
    {
        var currentOverwrite = currentOverwrites.FirstOrDefault(o => o.Name == name);

        if (currentOverwrite is not null)
        {
            currentOverwrites.Remove(currentOverwrite);
            persistence.Save(currentOverwrites);
        }
    }
}
