using DeepL.Utilities.Environment;

namespace DeepL.ViewModels.HiddenMenu.Display;

/// <summary>
/// The hidden menu is offered when the app runs in debug mode.
/// </summary>
internal sealed class HiddenMenuAvailable(IRunMode runMode) : IHiddenMenuAvailable
{
    public bool IsHiddenMenuAvailable => runMode.IsDebug;
}
