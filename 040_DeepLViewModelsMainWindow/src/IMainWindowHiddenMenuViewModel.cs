namespace DeepL.ViewModels.MainWindow
{
    /// <summary>
    /// Opens the hidden menu from the main window (F9).
    /// </summary>
    public interface IMainWindowHiddenMenuViewModel
    {
        void OpenHiddenMenu();
    }
}
