using DeepL.Utilities.DI;

namespace DeepL.ViewModels.Assistant.Display;

/// <summary>
/// No view of this build shows the assistant's floating view (see <see cref="CurrentAssistantLocation"/>), so
/// there is never one to hide.
/// </summary>
internal sealed class DisplayAssistantView : IDisplayAssistantView, IContainerInstance
{
    public void Hide()
    {
    }
}
