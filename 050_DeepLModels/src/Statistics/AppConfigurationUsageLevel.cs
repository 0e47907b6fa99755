namespace DeepL.Models.Statistics;

/// <summary>
/// Where a managed app configuration setting was set. The enricher names the source of a value, the
/// converter sends the level; each source name is the level it counts as (a user's own file,
/// environment or registry hive is local, the machine's registry hive a policy, the directory an
/// enterprise resource).
/// </summary>
public enum AppConfigurationUsageLevel
{
    Unset,
    Local,
    MunichPolicy,
    LocalAndMunichPolicy,
    EnterpriseResource,
    EnterpriseResourceAndLocal,
    EnterpriseResourceAndMunichPolicy,
    SettingNotSet = Unset,
    SettingNotSupported = Unset,
    SetByFile = Local,
    SetByEnvString = Local,
    SetByHKCU = Local,
    SetByHKLM = MunichPolicy,
    SetByAd = EnterpriseResource,
}
