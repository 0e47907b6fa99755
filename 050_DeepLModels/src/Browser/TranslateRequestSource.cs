namespace DeepL.Models.Browser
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
