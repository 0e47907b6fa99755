namespace DeepL.ViewModels.Experiments.Pt609;

/// <summary>
/// Experiment PT-609: which service the quick translation uses for detection and rewriting.
/// </summary>
public interface IPt609
{
    Models.Tooling.ToolingServiceType ToolingService { get; }
}
