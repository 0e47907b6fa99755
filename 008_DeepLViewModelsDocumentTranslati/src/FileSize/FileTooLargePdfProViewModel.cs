/*
 * Backs the oversized-PDF notice that offers only an extract-text command. It shows the
 * ProUltimate PDF limit in whole MiB, and its command records ExtractText in Answer without doing
 * anything else.
 */
using System.Windows.Input;
using DeepL.Models.DocumentTranslation.Plans;
using DeepL.ViewModels.DocumentTranslation.Display.FileSize;
using DeepL.ViewModels.Helper;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.FileSize;

internal class FileTooLargePdfProViewModel : IFileTooLargePdfProViewModel
{
    public ICurrentTextsViewModel CurrentTextsViewModel { get; }
    public int MaxAllowedFileSizeMiBPdfForPro { get; }

    public FileTooLargeAnswer Answer { get; private set; }

    public ICommand ExtractTextCommand { get; }

    public FileTooLargePdfProViewModel(
        ICurrentTextsViewModel currentTextsViewModel,
        IDocumentTranslationPlanManager documentTranslationPlanManager
    )
    {
        CurrentTextsViewModel = currentTextsViewModel;

        // The same truncating bytes-to-MiB division as the other notices, written inline:
        // 104,857,600 bytes gives 100.
        MaxAllowedFileSizeMiBPdfForPro = (int)(documentTranslationPlanManager.GetPlan(DocumentTranslationProduct.ProUltimate).GetAllowedFileSize(".pdf") / 1024L / 1024L);

        ExtractTextCommand = new SimpleCommand(() => { Answer = FileTooLargeAnswer.ExtractText; });
    }
}
