/*
 * Keeps every registered app configuration setting under its name, each stored as a setting record
 * of the type it was registered with. Lookups by name and type give null for an unknown name.
 */
using System.Collections.Concurrent;
using DeepL.Utilities.DI;

namespace DeepL.Models.Configuration;

internal sealed class AppConfigurationRegistry : IAppConfigurationRegistry, IContainerInstance
{
    private readonly ConcurrentDictionary<string, object> settings = new();

    /// <summary>
    /// A second registration of a name keeps the first one.
    /// </summary>
    public void RegisterAppConfigurationSetting<T>(string name, T defaultValue, bool isRoamingSetting) =>
        settings.TryAdd(name, new AppConfigurationSetting<T>(name, defaultValue, isRoamingSetting));

    /// <summary>
    /// The result is null when the stored setting does not cast to the asked type, e.g. one
    /// registered as int and asked for as string.
    /// </summary>
    public IAppConfigurationSetting<T>? GetAppConfigurationSettingByName<T>(string name) =>
        settings.TryGetValue(name, out var setting) ? setting as IAppConfigurationSetting<T> : null;
}
