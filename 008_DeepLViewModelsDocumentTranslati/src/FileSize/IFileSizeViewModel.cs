/*
 * Describes one entry of a file size listing: an extension, its size text and the localized texts.
 */
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.FileSize;

public interface IFileSizeViewModel
{
    ICurrentTextsViewModel CurrentTextsViewModel { get; }
    string Extension { get; }
    string FileSizeText { get; }
}
