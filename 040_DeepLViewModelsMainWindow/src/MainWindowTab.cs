namespace DeepL.ViewModels.MainWindow
{
    /// <summary>
    /// The tabs of the main window. The names older and newer callers use for the same tab share one value.
    /// </summary>
    public enum MainWindowTab
    {
        None,
        Translator,
        Write,
        ImageTranslator,
        DocTrans,
        History,
        Voice,
        SavedTranslations,
        Lame,
        Glossaries,
        PdfOcr,
        Translation = Translator,
        ImageTranslation = ImageTranslator,
        DocumentTranslation = DocTrans,
        DocumentTranslator = DocTrans,
        TranslationHistory = History
    }
}
