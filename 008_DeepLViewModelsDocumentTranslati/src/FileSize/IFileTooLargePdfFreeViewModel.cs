/*
 * Contract for a PDF file-too-large notice that shows both the free and the Pro PDF limits in MiB.
 * It offers commands to learn more or to extract the text, and an Answer.
 */
using System.Windows.Input;
using DeepL.ViewModels.DocumentTranslation.Display;
using DeepL.ViewModels.DocumentTranslation.Display.FileSize;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.FileSize;

public interface IFileTooLargePdfFreeViewModel
{
    ICurrentTextsViewModel CurrentTextsViewModel { get; }
    int MaxAllowedFileSizeMiBPdfForFree { get; }
    int MaxAllowedFileSizeMiBPdfForPro { get; }
    FileTooLargeAnswer Answer { get; }
        
    ICommand LearnMoreCommand { get; }
    ICommand ExtractTextCommand { get; }
}
