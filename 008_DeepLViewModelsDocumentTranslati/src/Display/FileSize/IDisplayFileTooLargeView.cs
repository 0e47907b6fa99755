namespace DeepL.ViewModels.DocumentTranslation.Display.FileSize;

/// <summary>
/// Shows the file-too-large dialog that fits the account and the files, and returns the user's choice.
/// </summary>
public interface IDisplayFileTooLargeView
{
    FileTooLargeAnswer ShowPdfForFree();

    FileTooLargeAnswer ShowPdfForPro();

    FileTooLargeAnswer ShowGenericForFree();

    FileTooLargeAnswer ShowGenericForPro();

    FileTooLargeAnswer ShowUpgrade();
}
