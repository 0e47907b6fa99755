/*
 * Groups the selected source language, localized texts and shrink mode for a document source
 * language picker.
 */
using DeepL.ViewModels.MainWindow;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.LanguageSelection;

public interface IDocumentSourceSelectionViewModel
{
    ISelectedSourceLanguageViewModel SelectedSourceLanguageViewModel { get; }
    ICurrentTextsViewModel CurrentTextsViewModel { get; }
    IShrinkModeViewModel ShrinkModeViewModel { get; }
}
