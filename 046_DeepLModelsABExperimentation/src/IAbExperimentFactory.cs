namespace DeepL.Models.ABExperimentation;

/// <summary>
///     Abstracts the concrete creation process of <see cref="IAbExperiment" /> objects as instantiation is related to a
///     concrete implementation.
/// </summary>
public interface IAbExperimentFactory
{
    /// <summary>
    /// Lets callers build experiments without depending on a concrete implementation. The type
    /// decides which consumer the experiment belongs to.
    /// </summary>
    IAbExperiment Create(int id, string name, Utilities.ABExperimentation.AbVariant variant, int breakout,
        AbExperimentType type);
}
