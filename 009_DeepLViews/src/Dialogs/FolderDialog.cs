/*
 * Shows the folder picker and returns the chosen folder, or an empty string when cancelled.
 */
using DeepL.ViewModels.Dialogs.Display;
using Microsoft.Win32;

namespace DeepL.Views.Dialogs;

/// <summary>
/// The Windows folder picker.
/// </summary>
internal class FolderDialog : IFolderDialog
{
    public string Show(string description, string? directory)
    {
        // A null directory becomes an empty one.
        var dialog = new OpenFolderDialog { Title = description, InitialDirectory = directory ?? string.Empty };
        return dialog.ShowDialog() == true ? dialog.FolderName : string.Empty;
    }
}
