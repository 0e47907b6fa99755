/*
 * Holds one row of a file-size listing: a file extension and its size limit, turned into display
 * text once, when the row is built.
 */
using DeepL.ViewModels.Localization;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation.FileSize;

/// <summary>
/// Defines the file size view model.
/// </summary>
internal sealed class FileSizeViewModel : IFileSizeViewModel
{
    public ICurrentTextsViewModel CurrentTextsViewModel { get; }
    public string Extension { get; }
    public string FileSizeText { get; }

    public FileSizeViewModel(
        string extension,
        long fileSize,
        ICurrentTextsViewModel currentTextsViewModel
    )
    {
        CurrentTextsViewModel = currentTextsViewModel;
        Extension = extension;
        // Formatted only here, so this text keeps the wording of the texts that were current at
        // construction.
        FileSizeText = currentTextsViewModel.FormatByteCount(fileSize, true);
    }
}
