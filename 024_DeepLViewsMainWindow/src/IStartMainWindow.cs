using System.Windows;

namespace DeepL.Views.MainWindow;

/// <summary>
/// Creates the main window and shows it at start.
/// </summary>
public interface IStartMainWindow
{
    Window MainWindow { get; }

    void ShowOnboarding();

    void Show(bool isMinimized, bool isMaximized);
}
