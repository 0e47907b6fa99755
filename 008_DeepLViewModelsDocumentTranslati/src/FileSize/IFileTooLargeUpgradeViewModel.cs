/*
 * Contract with the same shape as the generic free notice: Pro limits in MiB for four format
 * groups, a learn-more command and an Answer, for the upgrade variant.
 */
using System.Windows.Input;
using DeepL.ViewModels.DocumentTranslation.Display;
using DeepL.ViewModels.DocumentTranslation.Display.FileSize;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.FileSize;

public interface IFileTooLargeUpgradeViewModel
{
    ICurrentTextsViewModel CurrentTextsViewModel { get; }
    int MaxAllowedFileSizeMiBDocXAndPptxForPro { get; }
    int MaxAllowedFileSizeMiBPdfForPro { get; }
    int MaxAllowedFileSizeMiBHtmlForPro { get;}
    int MaxAllowedFileSizeMiBTxtForPro { get; }

    ICommand LearnMoreCommand { get; }
    FileTooLargeAnswer Answer { get; }
}
