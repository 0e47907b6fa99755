namespace DeepL.Models.Configuration;

/// <summary>
/// A registered setting of the app configuration.
/// </summary>
public interface IAppConfigurationSetting<out T>
{
    string Name { get; }

    T DefaultValue { get; }

    bool IsRoamingSetting { get; }
}
