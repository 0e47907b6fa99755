namespace DeepL.ViewModels.Experiments.Pt617;

/// <summary>
/// Experiment PT-617: the mini translator in place of the quick-translate popup.
/// </summary>
public interface IPt617
{
    bool UseMiniDeepL { get; }
}
