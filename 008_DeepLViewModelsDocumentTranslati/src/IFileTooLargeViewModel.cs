/*
 * Contract for the too-large-file view model: size limits in MiB per file kind and plan, the
 * localized texts, and a call that reports the rejected files as statistics.
 */
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation
{
    public interface IFileTooLargeViewModel
    {
        int MaxAllowedFileSizeMiBForProGeneric { get; }
        int MaxAllowedFileSizeMiBForProHtml { get; }
        int MaxAllowedFileSizeMiBForProTxt { get; }
        int MaxAllowedFileSizeMiBForFreePdf { get; }
        int MaxAllowedFileSizeMiBForProPdf { get; }
        ICurrentTextsViewModel CurrentTextsViewModel { get; }
        void SendFailedDocumentTranslationStatistic();
    }
}
