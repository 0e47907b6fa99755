/*
 * How the app was installed: full, without shortcuts, or portable.
 */
namespace DeepL.Models.Statistics;

public enum InstallationMode
{
    Full,
    WithoutShortcuts,
    PortableFull,
    PortableLite,
}
