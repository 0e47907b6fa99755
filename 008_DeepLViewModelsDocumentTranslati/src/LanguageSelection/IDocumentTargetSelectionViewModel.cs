/*
 * Groups the selected target language, localized texts and shrink mode for a document target
 * language picker.
 */
using DeepL.ViewModels.MainWindow;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.LanguageSelection;

public interface IDocumentTargetSelectionViewModel
{
    ISelectedTargetLanguageViewModel SelectedTargetLanguageViewModel { get; }
    ICurrentTextsViewModel CurrentTextsViewModel { get; }
    IShrinkModeViewModel ShrinkModeViewModel { get; }
}
