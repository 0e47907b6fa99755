namespace DeepL.ViewModels.MainWindow.Display;

/// <summary>
/// Shows the prompt that a new version is ready and the app can restart.
/// </summary>
public interface IDisplayNewUpdateAvailableWindow
{
    void Show();
}
