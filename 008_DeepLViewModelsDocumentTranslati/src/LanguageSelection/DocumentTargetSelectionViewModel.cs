/*
 * Bundles the selected target language, the current UI texts and the shrink-mode view models into
 * one object for the document target-language selector. The constructor stores each one as given
 * and computes nothing.
 */
using DeepL.ViewModels.MainWindow;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.LanguageSelection;

internal class DocumentTargetSelectionViewModel : IDocumentTargetSelectionViewModel
{
	public ISelectedTargetLanguageViewModel SelectedTargetLanguageViewModel { get; }
	public ICurrentTextsViewModel CurrentTextsViewModel { get; }
	public IShrinkModeViewModel ShrinkModeViewModel { get; }

	public DocumentTargetSelectionViewModel(ISelectedTargetLanguageViewModel selectedTargetLanguageViewModel,
		ICurrentTextsViewModel currentTextsViewModel,
		IShrinkModeViewModel shrinkModeViewModel)
	{
		SelectedTargetLanguageViewModel = selectedTargetLanguageViewModel;
		CurrentTextsViewModel = currentTextsViewModel;
		ShrinkModeViewModel = shrinkModeViewModel;
	}
}
