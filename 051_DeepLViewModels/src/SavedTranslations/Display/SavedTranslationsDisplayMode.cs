namespace DeepL.ViewModels.SavedTranslations.Display
{
    /// <summary>
    /// Where the saved translations were asked for: the menu (Normal) or the translator page.
    /// </summary>
    public enum SavedTranslationsDisplayMode
    {
        Normal,
        TextTranslation
    }
}
