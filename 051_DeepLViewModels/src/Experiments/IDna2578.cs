namespace DeepL.ViewModels.Experiments;

/// <summary>
/// Experiment DNA-2578: the new try-pro menu item.
/// </summary>
public interface IDna2578
{
    bool ShowNewTryProMenuItem { get; }
}
