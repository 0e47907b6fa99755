namespace DeepL.ViewModels.Assistant;

/// <summary>
/// Starts the assistant once the main window is shown.
/// </summary>
public interface IAssistantListener
{
    void StartAssistant();
}
