/*
 * Exposes the list of per-extension file size entries for display.
 */
using System.Collections.Generic;

namespace DeepL.ViewModels.DocumentTranslation.FileSize;

public interface IFileSizesViewModel
{
    IList<IFileSizeViewModel> FileSizes { get; }
}
