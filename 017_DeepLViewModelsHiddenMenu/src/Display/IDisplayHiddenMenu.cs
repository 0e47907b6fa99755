namespace DeepL.ViewModels.HiddenMenu.Display;

/// <summary>
/// Opens the hidden menu.
/// </summary>
public interface IDisplayHiddenMenu
{
    void Show();
}
