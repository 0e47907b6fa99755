namespace DeepL.ViewModels.TrayIcon;

/// <summary>
/// The app's icon in the notification area.
/// </summary>
public interface IDisplayTrayIcon
{
    void Show();

    void Hide();
}
