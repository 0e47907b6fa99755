namespace DeepL.ViewModels.Dialogs.Display;

/// <summary>
/// The system's folder picker.
/// </summary>
public interface IFolderDialog
{
    /// <summary>
    /// Shows the picker with the description, starting in the directory; returns the chosen folder,
    /// or an empty string when cancelled.
    /// </summary>
    string Show(string description, string? directory);
}
