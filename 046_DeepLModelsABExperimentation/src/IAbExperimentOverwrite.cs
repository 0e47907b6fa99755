namespace DeepL.Models.ABExperimentation;

/// <summary>
///     Manually overwrites A/B test experiments. Allows to deactivate experiments (<see cref="Variant" /> has no value),
///     set an overwrite on a building, etc. The experiments can be retrieved by a <see cref="IAbExperimentationChooser" />.
/// </summary>
public interface IAbExperimentOverwrite
{
    /// <summary>
    ///     The name of the experiment that is being overwritten.
    /// </summary>
    string Name { get; }

    /// <summary>
    ///     The ID of the experiment that is being overwritten.
    /// </summary>
    int Id { get; }

    /// <summary>
    ///     The overwrite variant to return from a singleton presenter when the experiment is being tried to be accessed.
    /// </summary>
    Utilities.ABExperimentation.AbVariant Variant { get; set; }
}
