namespace DeepL.Models.DocumentTranslation.Pdf;

/// <summary>
/// How the user prefers PDFs to be translated: through text recognition or as documents.
/// </summary>
public enum PdfTranslateStrategy
{
    Unknown,
    Ocr,
    DocumentTranslation
}
