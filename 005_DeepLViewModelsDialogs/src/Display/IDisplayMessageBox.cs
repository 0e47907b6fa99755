namespace DeepL.ViewModels.Dialogs.Display;

public interface IDisplayMessageBox
{
    /// <summary>
    /// Shows a modal message box and returns the answer of the chosen button (None when closed
    /// without one).
    /// </summary>
    MessageBoxAnswer ShowDialog(string title, string message, IReadOnlyList<MessageBoxButtonInfo> buttons);
}
