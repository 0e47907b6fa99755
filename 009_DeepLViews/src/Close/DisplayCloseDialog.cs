using System.Linq;
using System.Windows;
using DeepL.ViewModels.Close;

namespace DeepL.Views.Close;

/// <summary>
/// Shows the close dialog modally over the main window and returns its answer; closing the window
/// without a choice answers Cancel.
/// </summary>
internal class DisplayCloseDialog(Func<ICloseDialogViewModel> viewModelFactory) : IDisplayCloseDialog
{
    private readonly Func<ICloseDialogViewModel> viewModelFactory = viewModelFactory;

    public CloseDialogResult Show()
    {
        var viewModel = viewModelFactory();
        var window = new CloseDialogWindow(viewModel)
        {
            Owner = Application.Current?.MainWindow is { IsVisible: true } mainWindow ? mainWindow : null,
        };
        window.ShowDialog();
        return viewModel.Result;
    }
}
