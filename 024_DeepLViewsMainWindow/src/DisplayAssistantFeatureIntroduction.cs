using DeepL.ViewModels.FeatureIntroduction.Display;

namespace DeepL.Views.MainWindow;

/// <summary>
/// This version has no assistant view, so no introduction of it is ever open to hide.
/// </summary>
internal class DisplayAssistantFeatureIntroduction : IDisplayAssistantFeatureIntroduction
{
    public void Hide()
    {
    }
}
