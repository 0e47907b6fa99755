/*
 * Contract for a file-too-large notice that names the Pro size limits in MiB for four format
 * groups. It also offers a learn-more command and an Answer that holds the outcome.
 */
using System.Windows.Input;
using DeepL.ViewModels.DocumentTranslation.Display;
using DeepL.ViewModels.DocumentTranslation.Display.FileSize;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.FileSize;

public interface IFileTooLargeGenericFreeViewModel
{
    ICurrentTextsViewModel CurrentTextsViewModel { get; }
    int MaxAllowedFileSizeMiBDocXAndPptxForPro { get; }
    int MaxAllowedFileSizeMiBPdfForPro { get; }
    int MaxAllowedFileSizeMiBHtmlForPro { get;}
    int MaxAllowedFileSizeMiBTxtForPro { get; }

    ICommand LearnMoreCommand { get; }
    FileTooLargeAnswer Answer { get; }
}
