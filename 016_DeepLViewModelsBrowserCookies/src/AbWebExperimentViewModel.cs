using DeepL.Models.ABExperimentation;
using DeepL.Utilities.ABExperimentation;

namespace DeepL.ViewModels.Browser.Cookies;

/// <summary>
/// An A/B experiment as the web page reads it from the experiments cookie.
/// </summary>
public sealed class AbWebExperimentViewModel
{
    public int Id { get; }

    public string Name { get; }

    /// <summary>
    /// 1-based for the page: A is 1, B is 2.
    /// </summary>
    public int Variant { get; }

    public int BreakoutId { get; }

    public AbWebExperimentViewModel(IAbExperiment experiment)
    {
        Id = experiment.Id;
        Name = experiment.Name;
        Variant = experiment.Variant == AbVariant.B ? 2 : 1;
        BreakoutId = experiment.Breakout;
    }
}
