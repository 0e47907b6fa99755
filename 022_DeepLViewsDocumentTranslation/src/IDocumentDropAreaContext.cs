/*
 * Exposes as read-only properties every view model the document drop area uses. One object thus
 * supplies the glossaries, translation state, formality, texts, pending files, file sizes and file
 * icons.
 */
namespace DeepL.Views.DocumentTranslation;

using ViewModels.DocumentTranslation;
using ViewModels.DocumentTranslation.Formality;
using ViewModels.DocumentTranslation.Glossary;
using MrMeeseeks.ResXToViewModelGenerator;
using ViewModels.DocumentTranslation.FileSize;

public interface IDocumentDropAreaContext
{
    IGlossariesViewModel GlossariesViewModel { get; }

    IDocumentTranslateViewModel DocumentTranslateViewModel { get; }

    IFormalitiesViewModel FormalitiesViewModel { get; }

    /// <summary>
    /// The texts view model type comes from the imported MrMeeseeks.ResXToViewModelGenerator
    /// namespace.
    /// </summary>
    ICurrentTextsViewModel CurrentTextsViewModel { get; }

    IPendingFilesViewModel PendingFilesViewModel { get; }

    IFileSizesViewModel FileSizesViewModel { get; }

    IFileIconsViewModel FileIconsViewModel { get; }
}
