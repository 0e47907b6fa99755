namespace DeepL.ViewModels.Messages;

/// <summary>
/// Files that passed the checks and go to the document translation page.
/// </summary>
public sealed class DocumentTranslateFile
{
    public DocumentTranslateFile(string[] filepaths)
    {
        Filepaths = filepaths;
    }

    public string[] Filepaths { get; }
}
