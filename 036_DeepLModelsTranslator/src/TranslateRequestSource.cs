namespace DeepL.Models.Translator
{
    /// <summary>
    /// Where a translation request handed to the translator came from.
    /// </summary>
    public enum TranslateRequestSource
    {
        MainWindow,
        QuickTranslate,
    }
}
