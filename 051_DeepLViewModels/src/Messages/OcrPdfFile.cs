namespace DeepL.ViewModels.Messages;

/// <summary>
/// A PDF whose text is to be extracted instead of translated.
/// </summary>
public sealed class OcrPdfFile
{
    public OcrPdfFile(string pdfFile)
    {
        PdfFile = pdfFile;
    }

    public string PdfFile { get; }
}
