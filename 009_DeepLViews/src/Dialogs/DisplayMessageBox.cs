/*
 * Wraps each button info in a button view model, shows a modal message box and returns the answer
 * its window set on the view model.
 */
using System.Linq;
using System.Windows;
using DeepL.ViewModels.Dialogs;
using DeepL.ViewModels.Dialogs.Display;

namespace DeepL.Views.Dialogs;

/// <summary>
/// Shows a message box modally over the active window.
/// </summary>
internal class DisplayMessageBox : IDisplayMessageBox
{
    public MessageBoxAnswer ShowDialog(string title, string message, IReadOnlyList<MessageBoxButtonInfo> buttons)
    {
        var viewModel = new MessageBoxViewModel(
            Tuple.Create(title, message),
            buttons.Select(info => (IMessageBoxButtonViewModel)new MessageBoxButtonViewModel(info)).ToList());
        // With no Application or no active app window, Owner is null and the box has no owner.
        var window = new MessageBoxWindow(viewModel)
        {
            Owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive),
        };
        window.ShowDialog();
        return viewModel.SelectedAnswer;
    }
}
