/*
 * Holds one registered setting's name, default value and roaming flag as a record.
 */
namespace DeepL.Models.Configuration;

internal sealed record AppConfigurationSetting<T>(string Name, T DefaultValue, bool IsRoamingSetting) : IAppConfigurationSetting<T>;
