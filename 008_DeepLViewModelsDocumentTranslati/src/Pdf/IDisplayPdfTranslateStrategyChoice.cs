/*
 * Asks whether a PDF should be handled by Ocr or DocumentTranslate, or whether to cancel.
 */
namespace DeepL.ViewModels.DocumentTranslation.Pdf
{
    public interface IDisplayPdfTranslateStrategyChoice
    {
        PdfTranslateStrategyChoiceResponse Show();
    }
    
    public enum PdfTranslateStrategyChoiceResponse { Ocr = 0, DocumentTranslate = 1, Cancel = 2 }
}
