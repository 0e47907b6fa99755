namespace DeepL.ViewModels.Clipboard;

/// <summary>
/// What the clipboard held when a shortcut was triggered: its text and the kinds of content on it.
/// </summary>
public sealed class ClipboardContent
{
    private readonly ClipboardContentType availableContentTypes;

    public ClipboardContent(string? text, ClipboardContentType availableContentTypes)
    {
        Text = text ?? string.Empty;
        this.availableContentTypes = availableContentTypes;
    }

    /// <summary>
    /// The text on the clipboard; empty when it holds none.
    /// </summary>
    public string Text { get; }

    /// <summary>
    /// True when the clipboard held nothing at all.
    /// </summary>
    public bool IsEmpty => availableContentTypes == 0;

    public bool HasContentOfType(ClipboardContentType contentType) => availableContentTypes.HasFlag(contentType);

    public ClipboardContentType GetAvailableContentTypes() => availableContentTypes;
}
