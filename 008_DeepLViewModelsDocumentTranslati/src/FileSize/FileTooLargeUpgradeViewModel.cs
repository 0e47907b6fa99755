/*
 * Backs an upgrade prompt that lists the ProUltimate limits for .docx, .pdf, .html and .txt in
 * whole MiB, read once at construction. Its learn-more command records LearnMore in Answer, then
 * opens the Pro site tagged with the campaign for files other than PDF. Unlike the other notices
 * here, the class is public.
 */
using System.Windows.Input;
using DeepL.Models;
using DeepL.Models.DocumentTranslation.Plans;
using DeepL.Models.Statistics.Domain;
using DeepL.Models.Utm;
using DeepL.ViewModels.DocumentTranslation.Display.FileSize;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.Helper;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.FileSize;

public class FileTooLargeUpgradeViewModel : IFileTooLargeUpgradeViewModel
{
    public ICurrentTextsViewModel CurrentTextsViewModel { get; }
    public int MaxAllowedFileSizeMiBDocXAndPptxForPro { get; }
    public int MaxAllowedFileSizeMiBPdfForPro { get; }
    public int MaxAllowedFileSizeMiBHtmlForPro { get; }
    public int MaxAllowedFileSizeMiBTxtForPro { get; }
    public ICommand LearnMoreCommand { get; }

    public FileTooLargeAnswer Answer { get; private set; }

    public FileTooLargeUpgradeViewModel(
        ICurrentTextsViewModel currentTextsViewModel,
        IDocumentTranslationPlanManager documentTranslationPlanManager,
        IDisplayExternalSites displayExternalSites
    )
    {
        CurrentTextsViewModel = currentTextsViewModel;

        var translationRequestPlan = documentTranslationPlanManager.GetPlan(DocumentTranslationProduct.ProUltimate);
        MaxAllowedFileSizeMiBDocXAndPptxForPro = ToMb(translationRequestPlan.GetAllowedFileSize(".docx"));
        MaxAllowedFileSizeMiBPdfForPro = ToMb(translationRequestPlan.GetAllowedFileSize(".pdf"));
        MaxAllowedFileSizeMiBHtmlForPro = ToMb(translationRequestPlan.GetAllowedFileSize(".html"));
        MaxAllowedFileSizeMiBTxtForPro = ToMb(translationRequestPlan.GetAllowedFileSize(".txt"));

        LearnMoreCommand = new SimpleCommand(() =>
        {
            // Set before the site opens, so the choice is recorded even if ShowProSite throws.
            Answer = FileTooLargeAnswer.LearnMore;
            displayExternalSites.ShowProSite(UtmCampaign.UpgradeFileSizeExceptPdf, ViewOpenedKind.Document);
        });
    }

    /// <summary>
    /// Truncating division: 52,428,800 bytes gives 50, and 52,000,000 gives 49.
    /// </summary>
    private static int ToMb(long bytes) => (int)(bytes / 1024L / 1024L);
}
