namespace DeepL.ViewModels.MainWindow
{
    /// <summary>
    /// The overlay shown above the main window's tabs, if any.
    /// </summary>
    public enum MainWindowOverlay
    {
        None,
        About
    }
}
