namespace DeepL.ViewModels.SavedTranslations.Display
{
    /// <summary>
    /// Contract other components use to show the saved translations.
    /// </summary>
    public interface IDisplaySavedTranslations
    {
        void Display(SavedTranslationsDisplayMode displayMode);
    }
}
