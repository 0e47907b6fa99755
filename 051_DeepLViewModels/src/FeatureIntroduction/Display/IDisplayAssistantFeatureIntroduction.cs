namespace DeepL.ViewModels.FeatureIntroduction.Display;

/// <summary>
/// Shows the introduction of the assistant feature.
/// </summary>
public interface IDisplayAssistantFeatureIntroduction
{
    void Hide();
}
