namespace DeepL.ViewModels.Assistant.Display;

/// <summary>
/// The assistant's floating view; hidden while a popup takes its place.
/// </summary>
public interface IDisplayAssistantView
{
    void Hide();
}
