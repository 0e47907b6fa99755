/*
 * Backs the notice for an oversized PDF. It sets the Free and ProUltimate PDF limits side by side
 * in whole MiB, both read once at construction. Two commands record the user's choice in Answer.
 * The learn-more command first opens the Pro site with the PDF learn-more campaign tag. The
 * extract-text command only records its choice.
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

internal class FileTooLargePdfFreeViewModel : IFileTooLargePdfFreeViewModel
{
    public ICurrentTextsViewModel CurrentTextsViewModel { get; }
    public int MaxAllowedFileSizeMiBPdfForFree { get; }
    public int MaxAllowedFileSizeMiBPdfForPro { get; }

    public FileTooLargeAnswer Answer { get; private set; }

    public ICommand LearnMoreCommand { get; }
    public ICommand ExtractTextCommand { get; }

    public FileTooLargePdfFreeViewModel(
        ICurrentTextsViewModel currentTextsViewModel,
        IDocumentTranslationPlanManager documentTranslationPlanManager,
        IDisplayExternalSites displayExternalSites
    )
    {
        CurrentTextsViewModel = currentTextsViewModel;

        MaxAllowedFileSizeMiBPdfForFree = ToMb(
            documentTranslationPlanManager.GetPlan(DocumentTranslationProduct.Free).GetAllowedFileSize(".pdf"));
        // A separate GetPlan call from the one for the free limit above.
        MaxAllowedFileSizeMiBPdfForPro = ToMb(
            documentTranslationPlanManager.GetPlan(DocumentTranslationProduct.ProUltimate).GetAllowedFileSize(".pdf"));

        LearnMoreCommand = new SimpleCommand(() =>
        {
            displayExternalSites.ShowProSite(UtmCampaign.UpgradeFileSizePdfLearnMore, ViewOpenedKind.Document);
            Answer = FileTooLargeAnswer.LearnMore;
        });

        // Does no extraction itself; it only sets Answer, so whatever reads Answer must act on it.
        ExtractTextCommand = new SimpleCommand(() => { Answer = FileTooLargeAnswer.ExtractText; });
    }

    /// <summary>
    /// Truncates: 104,857,600 bytes gives 100, and 100,000,000 gives 95.
    /// </summary>
    private static int ToMb(long bytes) => (int)(bytes / 1024L / 1024L);
}
