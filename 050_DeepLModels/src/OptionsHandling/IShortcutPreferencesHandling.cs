namespace DeepL.Models.OptionsHandling;

public interface IShortcutPreferencesHandling
{
    /// <summary>
    /// True when the user replaced the default translate shortcut with a key of their own.
    /// </summary>
    bool IsCustomTranslateTextKeyEnabled { get; }
}
