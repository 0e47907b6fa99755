using System.Windows.Controls;
using DeepL.ViewModels.Installer;

namespace DeepL.Views.Installer;

/// <summary>
/// A popup that notifies the user about a new version.
/// </summary>
public partial class NewVersionNotification : UserControl
{
    public NewVersionNotification(NewVersionNotificationViewModel viewModel)
    {
        // InitializeComponent must run before DataContext is set, so the XAML-declared elements
        // exist when the view model is assigned.
        InitializeComponent();
        DataContext = viewModel;
    }
}
