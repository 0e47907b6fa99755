/*
 * Groups the view models the document translation menu bar binds to: the translate action, shrink
 * mode, glossaries, formalities and current texts. Each is exposed as a read-only property that is
 * set once in the constructor. The class holds no logic and no subscriptions of its own.
 */
using MrMeeseeks.ResXToViewModelGenerator;
using DeepL.ViewModels.DocumentTranslation.Formality;
using DeepL.ViewModels.DocumentTranslation.Glossary;
using DeepL.ViewModels.MainWindow;

namespace DeepL.ViewModels.DocumentTranslation;

internal class DocumentMenuBarViewModel : IDocumentMenuBarViewModel
{
    public IDocumentTranslateViewModel DocumentTranslateViewModel { get; }
    public IShrinkModeViewModel ShrinkModeViewModel { get; }
    public IGlossariesViewModel GlossariesViewModel { get; }
    public IFormalitiesViewModel FormalitiesViewModel { get; }
    public ICurrentTextsViewModel CurrentTextsViewModel { get; }

    /// <summary>
    /// All five dependencies are stored exactly as given, without null checks.
    /// </summary>
    public DocumentMenuBarViewModel(IDocumentTranslateViewModel documentTranslateViewModel,
        IGlossariesViewModel glossariesViewModel, IFormalitiesViewModel formalitiesViewModel,
        ICurrentTextsViewModel currentTextsViewModel, IShrinkModeViewModel shrinkModeViewModel)
    {
        DocumentTranslateViewModel = documentTranslateViewModel;
        GlossariesViewModel = glossariesViewModel;
        FormalitiesViewModel = formalitiesViewModel;
        CurrentTextsViewModel = currentTextsViewModel;
        ShrinkModeViewModel = shrinkModeViewModel;
    }
}
