/*
 * Contract for a file-too-large notice that only states the Pro size limits in MiB per format. It
 * offers no commands.
 */
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.FileSize;

public interface IFileTooLargeGenericProViewModel
{
    ICurrentTextsViewModel CurrentTextsViewModel { get; }
    int MaxAllowedFileSizeMiBDocXAndPptxForPro { get; }
    int MaxAllowedFileSizeMiBPdfForPro { get; }
    int MaxAllowedFileSizeMiBHtmlForPro { get;}
    int MaxAllowedFileSizeMiBTxtForPro { get; }
}
