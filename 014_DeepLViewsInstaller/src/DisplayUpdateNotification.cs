using System.Windows;
using DeepL.ViewModels.Installer;
using DeepL.ViewModels.MainWindow.Display;
using DeepL.Views.Helper;

namespace DeepL.Views.Installer;

/// <summary>
/// Shows the new version's notice in a window of its own; asked to, the notice's restart button is
/// clicked at once.
/// </summary>
internal class DisplayUpdateNotification(
    Func<string, NewVersionNotificationViewModel> viewModelFactory,
    ICurrentActiveWindow currentActiveWindow) : IDisplayUpdateNotification
{
    public void ShowUpdateNotification(string version, bool autoClickUpdate)
    {
        var viewModel = viewModelFactory(version);
        new Window
        {
            Title = viewModel.CurrentTextsViewModel.CurrentTexts.deepl,
            Width = 360,
            SizeToContent = SizeToContent.Height,
            Content = new NewVersionNotification(viewModel),
            Owner = currentActiveWindow.GetCurrentActiveWindow(),
        }.Show();
        if (autoClickUpdate)
        {
            viewModel.Restart.Execute(null);
        }
    }
}
