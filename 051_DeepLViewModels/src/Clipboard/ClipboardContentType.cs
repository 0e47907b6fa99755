namespace DeepL.ViewModels.Clipboard;

/// <summary>
/// The kinds of content the clipboard holds; a clipboard may hold several at once.
/// </summary>
[Flags]
public enum ClipboardContentType
{
    Text = 1,
    /// <summary>
    /// Any content that is not text (an image, files…).
    /// </summary>
    Other = 2
}
