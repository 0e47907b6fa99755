namespace DeepL.ViewModels.Messages;

/// <summary>
<<<<<<< HEAD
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
=======
/// Asks for the text of a PDF file to be detected and put into the translator.
/// </summary>
public record OcrPdfFile(string PdfFile);
>>>>>>> dialogs
