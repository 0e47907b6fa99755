namespace DeepL.ViewModels.Ocr.Display;

/// <summary>
/// Marks a source an image text detector reads from.
/// </summary>
public interface IImageTextDetectorSource
{
}
