namespace DeepL.Models.OptionsHandling.Enums;

/// <summary>
/// Pages of the Windows settings app the program links to.
/// </summary>
public enum WindowsSettingsPage
{
    Proxy
}
