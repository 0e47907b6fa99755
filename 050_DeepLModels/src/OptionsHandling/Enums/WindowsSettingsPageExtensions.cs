namespace DeepL.Models.OptionsHandling.Enums;

public static class WindowsSettingsPageExtensions
{
    /// <summary>
    /// The address that opens the page in the Windows settings app.
    /// </summary>
    public static string ToWindowsSettingsUrl(this WindowsSettingsPage page) => page switch
    {
        WindowsSettingsPage.Proxy => "ms-settings:network-proxy",
        _ => "ms-settings:"
    };
}
