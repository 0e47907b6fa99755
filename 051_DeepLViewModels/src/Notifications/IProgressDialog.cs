namespace DeepL.ViewModels.Notifications;

/// <summary>
/// An open progress dialog.
/// </summary>
public interface IProgressDialog
{
    string Message { get; set; }

    void Close();
}
