using System.Windows;
using DeepL.ViewModels.Close;

namespace DeepL.Views.Close;

/// <summary>
/// Asks whether to quit or keep running in the background; closes on the view model's close
/// signal.
/// </summary>
public partial class CloseDialogWindow : Window
{
    private readonly IDisposable closeSubscription;

    public CloseDialogWindow(ICloseDialogViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
        closeSubscription = viewModel.ObserveCloseSignals.Subscribe(_ => Close());
        Closed += (_, _) => closeSubscription.Dispose();
    }
}
