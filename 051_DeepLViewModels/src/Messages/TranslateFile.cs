namespace DeepL.ViewModels.Messages;

/// <summary>
/// Files chosen for translation (file dialog, command line); ShowMainWindow brings the window up.
/// </summary>
public sealed class TranslateFile
{
    public TranslateFile(string[] filepaths, bool showMainWindow = false)
    {
        Filepaths = filepaths;
        ShowMainWindow = showMainWindow;
    }

    public string[] Filepaths { get; }

    public bool ShowMainWindow { get; }
}
