namespace DeepL.ViewModels.Ocr;

/// <summary>
/// Opens the screen capture view on the screen capture shortcut while it is switched on.
/// </summary>
public interface IScreenCaptureListener
{
}
