namespace DeepL.ViewModels.MainWindow.Display;

/// <summary>
/// Shows that a new version of the app is available.
/// </summary>
public interface IDisplayUpdateNotification
{
    void ShowUpdateNotification(string version, bool autoClickUpdate);
}
