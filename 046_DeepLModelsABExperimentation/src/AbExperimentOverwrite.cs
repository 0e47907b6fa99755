/*
 * Mutable record of a user-set variant overwrite. Only Variant is settable, so overwriting a name
 * again keeps its first id.
 */
using DeepL.Utilities.ABExperimentation;

namespace DeepL.Models.ABExperimentation;

internal sealed class AbExperimentOverwrite(string name, int id, AbVariant variant)
    : IAbExperimentOverwrite
{
    public string Name { get; } = name;

    public int Id { get; } = id;

    public AbVariant Variant { get; set; } = variant;
}
