namespace DeepL.Models.Configuration;

/// <summary>
/// Where a value of the app configuration was set.
/// </summary>
public enum AppConfigurationSource
{
    EnvironmentVariable,
    Ad,
    HKLM,
    HKCU,
    ConfigFile,
    LocalState
}
