namespace DeepL.Views.MainWindow.Overlay;

/// <summary>
/// The window that shows overlays over its tabs.
/// </summary>
public interface IOverlayContainer
{
    void ShowOverlay(IOverlay overlay);

    void HideOverlay();
}
