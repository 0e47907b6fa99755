namespace DeepL.ViewModels.MainWindow.Display;

/// <summary>
/// The pages the main window can be asked to show. The names older and newer callers use for the same page share one
/// value.
/// </summary>
public enum MainWindowPage
{
    TrayIcon,
    Translator,
    Write,
    ImageTransWeb,
    DocTrans,
    TranslationHistory,
    VoicePage,
    PdfOcr,
    About,
    Settings,
    Login,
    Account,
    Translate = Translator,
    DocumentTranslation = DocTrans
}
