namespace DeepL.ViewModels.MainWindow.Display;

/// <summary>
/// Shows the main window on a page and brings it to the front.
/// </summary>
public interface IDisplayMainWindow
{
    void DisplayWindow(MainWindowPage page);
}
