namespace DeepL.Models.Statistics;

public enum AppConfigurationUsageLevel
{
    Unset,
    Local,
    MunichPolicy,
    LocalAndMunichPolicy,
    EnterpriseResource,
    EnterpriseResourceAndLocal,
    EnterpriseResourceAndMunichPolicy,
    SettingNotSet,
    SetByEnvString,
    SetByAd,
    SetByHKLM,
    SetByHKCU,
    SetByFile,
    SettingNotSupported,
}
