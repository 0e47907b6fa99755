namespace DeepL.ViewModels.Assistant.Display;

/// <summary>
/// Where the assistant's floating view is on the screen, while it is shown.
/// </summary>
public interface ICurrentAssistantLocation
{
    bool IsVisible { get; }

    int X { get; }

    int Y { get; }
}
