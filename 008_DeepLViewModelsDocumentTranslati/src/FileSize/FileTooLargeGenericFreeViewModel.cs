/*
 * Backs a file-too-large notice with a learn-more command. It shows the ProUltimate plan's limits
 * for .docx, .pdf, .html and .txt in whole MiB, read once at construction. The command opens the
 * Pro site tagged with the generic file-size campaign, then records LearnMore in Answer. If the
 * command never runs, Answer keeps its default value.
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

internal class FileTooLargeGenericFreeViewModel : IFileTooLargeGenericFreeViewModel
{
    public ICurrentTextsViewModel CurrentTextsViewModel { get; }
    /// <summary>
    /// Only the .docx limit fills this value; no .pptx limit is queried.
    /// </summary>
    public int MaxAllowedFileSizeMiBDocXAndPptxForPro { get; }
    public int MaxAllowedFileSizeMiBPdfForPro { get; }
    public int MaxAllowedFileSizeMiBHtmlForPro { get; }
    public int MaxAllowedFileSizeMiBTxtForPro { get; }

    public ICommand LearnMoreCommand { get; }

    public FileTooLargeAnswer Answer { get; private set; }

    public FileTooLargeGenericFreeViewModel(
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
            displayExternalSites.ShowProSite(UtmCampaign.UpgradeFileSizeGeneric, ViewOpenedKind.Document);
            // Set after the site call returns, so Answer stays unset if ShowProSite throws.
            Answer = FileTooLargeAnswer.LearnMore;
        });
    }

    /// <summary>
    /// Integer division truncates: 10,485,760 bytes gives 10, and 15,000,000 bytes gives 14 rather
    /// than about 14.3.
    /// </summary>
    private static int ToMb(long bytes) => (int)(bytes / 1024L / 1024L);
}
