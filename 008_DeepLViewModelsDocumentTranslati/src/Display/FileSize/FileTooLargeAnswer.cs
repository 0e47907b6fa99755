namespace DeepL.ViewModels.DocumentTranslation.Display.FileSize;

/// <summary>
/// What the user chose in a file-too-large dialog; Cancel when the dialog was just closed. The PDF
/// dialogs' text extraction is the offer that lets the too-large PDF go on (PayAsYouGo).
/// </summary>
public enum FileTooLargeAnswer
{
    Cancel,
    LearnMore,
    ExtractText,
    PayAsYouGo = ExtractText
}
