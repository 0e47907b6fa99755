namespace DeepL.ViewModels.Ocr;

/// <summary>
/// Detects the text of a PDF published as OcrPdfFile and sends it to the translator.
/// </summary>
public interface IPdfTextDetectionViewModel
{
}
