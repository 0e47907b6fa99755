/*
 * Versions of the app, operating system and runtime parts, plus bitness and the installer kind;
 * the nullable members stay null until an enricher sets them.
 */
namespace DeepL.Models.Statistics;

public sealed class VersionInformation
{
    public Version? AppVersion { get; set; }

    public string? AppSemanticVersion { get; set; }

    public string? OsVersion { get; set; }

    public Version? EnvironmentVersion { get; set; }

    public Version? CoreAppVersion { get; set; }

    public Version? CoreDesktopVersion { get; set; }

    public Version? CoreRegistryVersion { get; set; }

    public bool? IsApp64Bit { get; set; }

    public bool? IsOs64Bit { get; set; }

    public InstallerVersion Installer { get; set; }

    public enum InstallerVersion
    {
        NoInstaller,
        Full,
        Lite,
    }
}
