namespace DeepL.Models.ABExperimentation;

/// <summary>
///     A static <see cref="IAbExperimentationChooser" /> that must be defined statically within a class constructor.
/// </summary>
public interface IAbStaticExperimentationChooser<out T> : IAbExperimentationChooser
    where T : class
{
    /// <summary>
    ///     Creates an instance of the given <see cref="IAbStaticExperimentationChooser{T}" />.
    /// </summary>
    T Create();
}
