namespace DeepL.ViewModels.Messages;

/// <summary>
/// Files dropped on the window.
/// </summary>
public sealed class DocumentFileDropped
{
    public DocumentFileDropped(string[] filepaths)
    {
        Filepaths = filepaths;
    }

    public string[] Filepaths { get; }
}
