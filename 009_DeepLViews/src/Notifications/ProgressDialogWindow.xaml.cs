using System.ComponentModel;
using System.Windows;
using DeepL.ViewModels.Notifications;

namespace DeepL.Views.Notifications;

/// <summary>
/// A progress dialog with a message and a cancel button; cancelling, by the button or by closing
/// the window, runs the cancel action. Its members may be called from any thread.
/// </summary>
public partial class ProgressDialogWindow : Window, IProgressDialog
{
    private readonly Action cancel;
    private bool closedByOwner;

    public ProgressDialogWindow(string message, string cancelText, Action cancel)
    {
        this.cancel = cancel;
        InitializeComponent();
        MessageText.Text = message;
        CancelButton.Content = cancelText;
    }

    public string Message
    {
        get => Dispatcher.Invoke(() => MessageText.Text);
        set => Dispatcher.Invoke(() => MessageText.Text = value);
    }

    void IProgressDialog.Close() => Dispatcher.Invoke(() =>
    {
        closedByOwner = true;
        Close();
    });

    private void OnCancelClick(object sender, RoutedEventArgs e) => Close();

    protected override void OnClosing(CancelEventArgs e)
    {
        base.OnClosing(e);
        if (!closedByOwner)
            cancel();
    }
}
