namespace DeepL.ViewModels.DocumentTranslation.Display.FileSize;

/// <summary>
/// What the user chose in a file-too-large dialog; Cancel when the dialog was just closed.
/// </summary>
public enum FileTooLargeAnswer
{
    Cancel,
    LearnMore,
    ExtractText,
    PayAsYouGo
}
