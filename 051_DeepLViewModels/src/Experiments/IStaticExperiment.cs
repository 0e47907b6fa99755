namespace DeepL.ViewModels.Experiments;

/// <summary>
/// The implementation an A/B experiment chose for this run.
/// </summary>
public interface IStaticExperiment<out T>
    where T : class
{
    T Value { get; }
}
