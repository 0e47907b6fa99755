using Microsoft.Win32;
using DeepL.ViewModels.DocumentTranslation;

namespace DeepL.Views.DocumentTranslation;

/// <summary>
/// The Windows open-file dialog: several files, of the allowed extensions (".docx", …) only.
/// </summary>
internal class DisplayChooseFileDialog : IDisplayChooseFileDialog
{
    public string[] ShowWithMultiSelection(IEnumerable<string> allowedFileExtensions)
    {
        var patterns = string.Join(";", allowedFileExtensions.Select(extension => "*" + extension));
        var dialog = new OpenFileDialog { Multiselect = true, Filter = $"{patterns}|{patterns}" };
        return dialog.ShowDialog() == true ? dialog.FileNames : [];
    }
}
