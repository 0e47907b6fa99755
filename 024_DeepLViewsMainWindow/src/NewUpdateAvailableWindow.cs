using System.Windows;
using System.Windows.Controls;
using DeepL.ViewModels.MainWindow;

namespace DeepL.Views.MainWindow;

/// <summary>
/// The update-available dialog in its plainest form: the restart text, a restart button and a close
/// button; closing the dialog records the choice and hides it.
/// </summary>
public sealed class NewUpdateAvailableWindow : Window
{
    public NewUpdateAvailableWindow(INewUpdateAvailableViewModel viewModel)
    {
        DataContext = viewModel;
        SizeToContent = SizeToContent.WidthAndHeight;
        WindowStartupLocation = WindowStartupLocation.CenterOwner;
        ResizeMode = ResizeMode.NoResize;

        var restart = new Button { Content = viewModel.CurrentTextsViewModel.CurrentTexts.app_new_version_restart, Command = viewModel.RestartCommand, IsDefault = true, Margin = new Thickness(0, 0, 8, 0) };
        var close = new Button { Content = "✕", IsCancel = true };
        close.Click += (_, _) =>
        {
            viewModel.CloseCommand.Execute(null);
            Close();
        };
        Content = new StackPanel
        {
            Margin = new Thickness(16),
            Orientation = Orientation.Horizontal,
            Children = { restart, close },
        };
    }
}
