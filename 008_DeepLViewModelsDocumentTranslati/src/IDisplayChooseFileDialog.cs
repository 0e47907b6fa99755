/*
 * Abstracts a file dialog that allows several files, limited to the given extensions, and returns
 * the chosen paths.
 */
using System.Collections.Generic;

namespace DeepL.ViewModels.DocumentTranslation
{
    public interface IDisplayChooseFileDialog
    {
        string[] ShowWithMultiSelection(IEnumerable<string> allowedFileExtensions);
    }
}
