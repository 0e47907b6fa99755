using System.Linq;
using System.Windows;
using DeepL.ViewModels.Close;

namespace DeepL.Views.Close;

/// <summary>
/// Shows the close dialog modally over the main window, carries out its answer (quit the app, or
/// keep it running in the background without the main window) and returns it; closing the window
/// without a choice answers Cancel.
/// </summary>
internal class DisplayCloseDialog(Func<ICloseDialogViewModel> viewModelFactory, Lazy<IShutdown> shutdown) : IDisplayCloseDialog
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
        switch (viewModel.Result.Answer)
        {
            case CloseDialogAnswer.Quit:
                shutdown.Value.ShutdownApplication();
                break;
            case CloseDialogAnswer.RunInBackground:
                Application.Current?.MainWindow?.Hide();
                break;
        }
        return viewModel.Result;
    }
}
