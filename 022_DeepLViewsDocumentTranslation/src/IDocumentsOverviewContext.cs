/*
 * Supplies the documents overview with the quota, translation, shrink-mode and text view models
 * through one get-only interface.
 */
namespace DeepL.Views.DocumentTranslation;

using ViewModels.DocumentTranslation;
using ViewModels.DocumentTranslation.Quota;
using ViewModels.MainWindow;
using MrMeeseeks.ResXToViewModelGenerator;

public interface IDocumentsOverviewContext
{
    IDocumentTranslateQuotaViewModel QuotaViewModel { get; }

    IDocumentTranslateViewModel DocumentTranslateViewModel { get; }

    IShrinkModeViewModel ShrinkModeViewModel { get; }

    ICurrentTextsViewModel CurrentTextsViewModel { get; }
}
