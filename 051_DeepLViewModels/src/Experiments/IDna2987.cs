namespace DeepL.ViewModels.Experiments;

/// <summary>
/// Experiment DNA-2987: the what's-new menu.
/// </summary>
public interface IDna2987
{
    bool ShowWhatsNewMenu { get; }
}
