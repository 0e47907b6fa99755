namespace DeepL.ViewModels.Notifications;

public interface IDisplayProgressDialog
{
    /// <summary>
    /// Shows a progress dialog with the message; cancel runs when the user cancels it.
    /// </summary>
    IProgressDialog Show(string message, Action cancel);
}
