using System.Windows;
using DeepL.ViewModels.Dialogs;

namespace DeepL.Views.Dialogs;

/// <summary>
/// Asks for a user name and password; the password box cannot be bound, so its value is handed to
/// the view model as it is typed.
/// </summary>
public partial class ChooseCredentialsWindow : Window
{
    private readonly ChooseCredentialsViewModel viewModel;

    public ChooseCredentialsWindow(ChooseCredentialsViewModel viewModel)
    {
        this.viewModel = viewModel;
        InitializeComponent();
        DataContext = viewModel;
    }

    private void OnPasswordChanged(object sender, RoutedEventArgs e) => viewModel.Password = PasswordBox.Password;

    /// <summary>
    /// Runs after the button's command, which has already set the view model's result.
    /// </summary>
    private void OnButtonClick(object sender, RoutedEventArgs e) => Close();
}
