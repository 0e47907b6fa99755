/*
 * Contract for a PDF file-too-large notice that shows only the Pro limit in MiB. Its one action
 * extracts the text, and Answer holds the outcome.
 */
using System.Windows.Input;
using DeepL.ViewModels.DocumentTranslation.Display;
using DeepL.ViewModels.DocumentTranslation.Display.FileSize;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.FileSize;

public interface IFileTooLargePdfProViewModel
{
    ICurrentTextsViewModel CurrentTextsViewModel { get; }
    int MaxAllowedFileSizeMiBPdfForPro { get; }
        
    ICommand ExtractTextCommand { get; }
    FileTooLargeAnswer Answer { get; }
}
