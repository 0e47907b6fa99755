using DeepL.Models.OptionsHandling.Enums;

namespace DeepL.Utilities.BusinessLogic;

public static class WindowsSettingsPageExtensions
{
    /// <summary>
    /// The address that opens the page in the Windows settings app.
    /// </summary>
    public static string ToWindowsSettingsUrl(this WindowsSettingsPage page) => page switch
    {
        WindowsSettingsPage.Language => "ms-settings:regionlanguage",
        _ => "ms-settings:",
    };
}
