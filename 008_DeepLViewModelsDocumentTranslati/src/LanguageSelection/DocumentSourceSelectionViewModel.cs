/*
 * Bundles the selected source language, the current UI texts and the shrink-mode view models into
 * one object for the document source-language selector. The constructor stores each one as given
 * and computes nothing.
 */
using DeepL.ViewModels.MainWindow;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.LanguageSelection;

internal class DocumentSourceSelectionViewModel : IDocumentSourceSelectionViewModel
{
	public ISelectedSourceLanguageViewModel SelectedSourceLanguageViewModel { get; }
	public ICurrentTextsViewModel CurrentTextsViewModel { get; }
	public IShrinkModeViewModel ShrinkModeViewModel { get; }

	public DocumentSourceSelectionViewModel(ISelectedSourceLanguageViewModel selectedSourceLanguageViewModel,
		ICurrentTextsViewModel currentTextsViewModel,
		IShrinkModeViewModel shrinkModeViewModel)
	{
		SelectedSourceLanguageViewModel = selectedSourceLanguageViewModel;
		CurrentTextsViewModel = currentTextsViewModel;
		ShrinkModeViewModel = shrinkModeViewModel;
	}
}
