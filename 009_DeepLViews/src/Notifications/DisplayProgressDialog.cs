using System.Windows;
using DeepL.ViewModels.Notifications;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.Views.Notifications;

/// <summary>
/// Opens a progress dialog on the UI thread without blocking the caller.
/// </summary>
internal class DisplayProgressDialog(ICurrentTextsViewModel currentTextsViewModel) : IDisplayProgressDialog
{
    private readonly ICurrentTextsViewModel currentTextsViewModel = currentTextsViewModel;

    public IProgressDialog Show(string message, Action cancel) => Application.Current.Dispatcher.Invoke(() =>
    {
        var window = new ProgressDialogWindow(message, currentTextsViewModel.CurrentTexts.dialog_cancel, cancel);
        window.Show();
        return window;
    });
}
