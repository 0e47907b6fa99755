using DeepL.Utilities.DI;

namespace DeepL.ViewModels.Assistant.Display;

/// <summary>
/// No view of this build shows the assistant's floating view or reports where it is, so it is never visible and
/// popups open at their own place.
/// </summary>
internal sealed class CurrentAssistantLocation : ICurrentAssistantLocation, IContainerInstance
{
    public bool IsVisible => false;

    public int X => 0;

    public int Y => 0;
}
