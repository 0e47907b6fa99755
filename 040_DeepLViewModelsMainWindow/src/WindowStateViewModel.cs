namespace DeepL.ViewModels.MainWindow
{
    /// <summary>
    /// The main window's state as the view model sees it.
    /// </summary>
    public enum WindowStateViewModel
    {
        Normal,
        Minimized,
        Maximized
    }
}
