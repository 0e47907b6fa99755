namespace DeepL.ViewModels.HiddenMenu.Display;

/// <summary>
/// Tells whether the hidden menu is offered in the menu bar.
/// </summary>
public interface IHiddenMenuAvailable
{
    bool IsHiddenMenuAvailable { get; }
}
