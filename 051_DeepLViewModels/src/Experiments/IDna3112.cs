namespace DeepL.ViewModels.Experiments;

/// <summary>
/// Experiment DNA-3112: the upgrade option in the menu.
/// </summary>
public interface IDna3112
{
    bool ShowUpgradeOptionInMenu { get; }
}
