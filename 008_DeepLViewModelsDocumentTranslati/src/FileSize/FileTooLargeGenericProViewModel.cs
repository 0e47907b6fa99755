/*
 * Shows whole-MiB limits for .docx, .pdf, .html and .txt, taken from the user's current
 * document-translation plan rather than a fixed product, despite the ForPro names. It offers no
 * commands and no Answer.
 */
using DeepL.Models.DocumentTranslation.Plans;
using DeepL.ViewModels.DocumentTranslation.Display.FileSize;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.FileSize;

internal class FileTooLargeGenericProViewModel : IFileTooLargeGenericProViewModel
{
    public ICurrentTextsViewModel CurrentTextsViewModel { get; }
    public int MaxAllowedFileSizeMiBDocXAndPptxForPro { get; }
    public int MaxAllowedFileSizeMiBPdfForPro { get; }
    public int MaxAllowedFileSizeMiBHtmlForPro { get; }
    public int MaxAllowedFileSizeMiBTxtForPro { get; }

    public FileTooLargeGenericProViewModel(
        ICurrentTextsViewModel currentTextsViewModel,
        ICurrentDocumentTranslationPlan currentDocumentTranslationPlan
    )
    {
        CurrentTextsViewModel = currentTextsViewModel;

        // Read once, so a later change of plan does not update these values.
        var translationRequestPlan = currentDocumentTranslationPlan.CurrentDocumentTranslationPlan;
        MaxAllowedFileSizeMiBDocXAndPptxForPro = ToMb(translationRequestPlan.GetAllowedFileSize(".docx"));
        MaxAllowedFileSizeMiBPdfForPro = ToMb(translationRequestPlan.GetAllowedFileSize(".pdf"));
        MaxAllowedFileSizeMiBHtmlForPro = ToMb(translationRequestPlan.GetAllowedFileSize(".html"));
        MaxAllowedFileSizeMiBTxtForPro = ToMb(translationRequestPlan.GetAllowedFileSize(".txt"));
    }

    /// <summary>
    /// Truncates toward zero: 31,457,280 bytes gives 30, and 31,000,000 gives 29.
    /// </summary>
    private static int ToMb(long bytes) => (int)(bytes / 1024L / 1024L);
}
