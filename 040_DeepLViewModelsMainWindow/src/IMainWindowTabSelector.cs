namespace DeepL.ViewModels.MainWindow
{
    /// <summary>
    /// Picks the main window tab the user may see.
    /// </summary>
    public interface IMainWindowTabSelector
    {
        MainWindowTab FirstTab { get; }

        MainWindowTab UpdateSelectedTab(MainWindowTab currentTab);
    }
}
