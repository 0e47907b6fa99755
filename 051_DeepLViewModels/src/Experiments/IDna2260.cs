namespace DeepL.ViewModels.Experiments;

/// <summary>
/// Experiment DNA-2260: the upgrade text on the upgrade banner.
/// </summary>
public interface IDna2260
{
    bool ShowUpgradeText { get; }
}
