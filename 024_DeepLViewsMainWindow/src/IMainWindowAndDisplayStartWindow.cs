/*
 * Exposes the main window together with the object that shows it at startup.
 */
namespace DeepL.Views.MainWindow
{
    public interface IMainWindowAndDisplayStartWindow
    {
        MainWindow MainWindow { get; }
        DisplayStartWindow DisplayStartWindow { get; }
    }
}
