using DeepL.Models.DocumentTranslation;
using DeepL.Models.DocumentTranslation.Pdf;
using DeepL.Utilities.Extensions;
using DeepL.ViewModels.DocumentTranslation.Pdf;
using DeepL.ViewModels.Messages;

namespace DeepL.ViewModels.DocumentTranslation;

public sealed partial class DocumentFileHandling
{
    /// <summary>
    /// Keeps the files of a type the current plan translates, sends a PDF to text recognition where
    /// the user chose it, lets the user decide about the files too large for the plan, and sends the
    /// rest to the document page; PDFs among them only with the user's consent to their upload.
    /// Nothing is sent when no file is left.
    /// </summary>
    private async Task ReactToNewFilesAsync(string[] filepaths)
    {
        var allowedFiles = filepaths.Where(IsFileExtensionAllowed).Where(IsForDocumentTranslation).ToList();
        if (allowedFiles.Count == 0)
        {
            return;
        }

        var (_, filesToTranslate) = CheckForTooBigFiles(allowedFiles, currentUser.User);
        if (filesToTranslate.Any(IsPdf) && await privacyPolicyConfirm.AskUserForDataPrivacyConfirm() == AskForConfirmationResult.Cancelled)
        {
            filesToTranslate = filesToTranslate.Where(file => !IsPdf(file)).ToList();
        }

        if (filesToTranslate.Count == 0)
        {
            return;
        }

        events.Publish(new DocumentTranslateFile(filesToTranslate.ToArray()));
    }

    /// <summary>
    /// A PDF goes to text recognition or to document translation as the user's saved choice says;
    /// while there is none, the user is asked. A cancelled choice drops it.
    /// </summary>
    private bool IsForDocumentTranslation(string filepath)
    {
        if (!IsPdf(filepath))
        {
            return true;
        }

        var choice = userPreferencesHandling.PdfTranslateStrategy switch
        {
            PdfTranslateStrategy.Ocr => PdfTranslateStrategyChoiceResponse.Ocr,
            PdfTranslateStrategy.DocumentTranslation => PdfTranslateStrategyChoiceResponse.DocumentTranslate,
            _ => displayPdfTranslateStrategyChoice.Show()
        };
        if (choice == PdfTranslateStrategyChoiceResponse.Ocr)
        {
            events.Publish(new OcrPdfFile(filepath));
        }

        return choice == PdfTranslateStrategyChoiceResponse.DocumentTranslate;
    }

    private static bool IsPdf(string filepath) => filepath.GetExtension() == DocumentFileExtensions.Pdf;
}
