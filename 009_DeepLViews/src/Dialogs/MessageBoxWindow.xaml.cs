using System.Windows;
using DeepL.ViewModels.Dialogs;

namespace DeepL.Views.Dialogs;

/// <summary>
/// A message box; a button sets its answer on the view model and closes the window.
/// </summary>
public partial class MessageBoxWindow : Window
{
    public MessageBoxWindow(IMessageBoxViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
    }

    private void OnButtonClick(object sender, RoutedEventArgs e)
    {
        var button = (IMessageBoxButtonViewModel)((FrameworkElement)sender).DataContext;
        ((IMessageBoxViewModel)DataContext).SelectedAnswer = button.Answer;
        Close();
    }
}
