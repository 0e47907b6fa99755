/*
 * Fixed strings for the app: build-symbol names, a removal command-line flag, an app user model
 * id, and the registry key path and value names used for settings.
 */
using static System.Environment;
using static System.IO.Path;

namespace DeepL.Views
{
    /// <summary>
    /// Contains application specific constants.
    /// </summary>
    public static class Constants
    {
        public const string Trace = "TRACE";
        public const string Debug = "DEBUG";
        public const string OnRemovalCliFlag = "--on-removal";
        public const string AppUserModelId = "DeepL.Apps.Windows";

        public static string DeepLRegistrySettings => @"SOFTWARE\DeepL";
        public static string DeepLRegistrySettingsId => "ID";
        public static string DeepLRegistrySettingsUninstalled => "Uninstalled";
    }
}
