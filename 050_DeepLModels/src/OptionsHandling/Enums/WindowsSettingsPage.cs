namespace DeepL.Models.OptionsHandling.Enums;

/// <summary>
/// A page of the Windows settings app the program sends the user to.
/// </summary>
public enum WindowsSettingsPage
{
    /// <summary>
    /// Languages and their features, e.g. the text recognition a language needs.
    /// </summary>
    Language,
}
