namespace DeepL.ViewModels.MainWindow.Display;

/// <summary>
/// Minimizes the main window, e.g. so the focus goes back to the application a translation was
/// pasted into.
/// </summary>
public interface IMinimizeMainWindow
{
    void Minimize();
}
