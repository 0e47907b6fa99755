using DeepL.Utilities.ABExperimentation;

namespace DeepL.Models.ABExperimentation;

/// <summary>
///     Exposes functionality to choose an experiment name and <see cref="AbVariant" /> dynamically.
/// </summary>
public interface IAbExperimentationChooser
{
    /// <summary>
    ///     The name of the A/B test to determine a <see cref="AbVariant" /> from.
    /// </summary>
    string Name { get; }

    /// <summary>
    ///     The chosen variant. Null when the A/B test for its assigned name is not defined in the current A/B flag system
    ///     scope.
    /// </summary>
    Utilities.ABExperimentation.AbVariant? ChosenVariant { get; }
}
