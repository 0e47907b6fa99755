namespace DeepL.ViewModels.MainWindow
{
    /// <summary>
    /// The main window's title.
    /// </summary>
    public interface IMainWindowTitleViewModel
    {
        string Title { get; }
    }
}
