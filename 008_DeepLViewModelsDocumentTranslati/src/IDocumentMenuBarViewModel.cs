/*
 * Groups the view models a document translation menu bar binds to: the document list, shrink mode,
 * glossaries, formality and localized texts. This lets one object serve as its binding context.
 */
using DeepL.ViewModels.DocumentTranslation.Formality;
using DeepL.ViewModels.DocumentTranslation.Glossary;
using DeepL.ViewModels.MainWindow;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation;

public interface IDocumentMenuBarViewModel
{
    IDocumentTranslateViewModel DocumentTranslateViewModel { get; }
    IShrinkModeViewModel ShrinkModeViewModel { get; }
    IGlossariesViewModel GlossariesViewModel { get; }
    IFormalitiesViewModel FormalitiesViewModel { get; }
    ICurrentTextsViewModel CurrentTextsViewModel { get; }
}
