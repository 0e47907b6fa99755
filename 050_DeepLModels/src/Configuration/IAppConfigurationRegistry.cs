namespace DeepL.Models.Configuration;

/// <summary>
/// The settings an administrator may set for the app, each with its default.
/// </summary>
public interface IAppConfigurationRegistry
{
    void RegisterAppConfigurationSetting<T>(string name, T defaultValue, bool isRoamingSetting);

    /// <summary>
    /// Null when no setting of that name and type is registered.
    /// </summary>
    IAppConfigurationSetting<T>? GetAppConfigurationSettingByName<T>(string name);
}
