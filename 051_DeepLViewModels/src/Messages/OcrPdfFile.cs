namespace DeepL.ViewModels.Messages;

/// <summary>
/// Asks for the text of a PDF file to be detected and put into the translator.
/// </summary>
public record OcrPdfFile(string PdfFile);
