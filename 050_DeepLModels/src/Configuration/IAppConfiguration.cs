namespace DeepL.Models.Configuration;

/// <summary>
/// Reads the values an administrator set for the app.
/// </summary>
public interface IAppConfiguration
{
    T GetValueOrDefault<T>(string name, T defaultValue);

    /// <summary>
    /// Null when no source sets the value.
    /// </summary>
    AppConfigurationSource? GetSource(string name);
}
