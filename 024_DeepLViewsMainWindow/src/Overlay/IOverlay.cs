namespace DeepL.Views.MainWindow.Overlay;

/// <summary>
/// A page shown over the main window's tabs (e.g. About).
/// </summary>
public interface IOverlay
{
    void OnShow(IOverlayContainer container);

    void OnHide(IOverlayContainer container);
}
