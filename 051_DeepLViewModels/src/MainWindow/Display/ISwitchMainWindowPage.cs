namespace DeepL.ViewModels.MainWindow.Display;

/// <summary>
/// Switches the main window to a page without showing the window.
/// </summary>
public interface ISwitchMainWindowPage
{
    void SwitchPage(MainWindowPage page);
}
