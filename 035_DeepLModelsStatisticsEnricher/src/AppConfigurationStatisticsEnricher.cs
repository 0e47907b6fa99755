/*
 * Fills the statistic's app-configuration section with a usage level for each of a fixed set of
 * setting names, not with the setting values themselves. For each name, the registry supplies the
 * default value, the live configuration supplies the actual value, and the configuration's
 * reported source decides which level is recorded.
 */
using DeepL.Models.Configuration;

namespace DeepL.Models.Statistics.Enricher;

public sealed class AppConfigurationStatisticsEnricher : IStatisticEnricher
{
    private readonly IAppConfigurationRegistry appConfigurationRegistry;
    private readonly IAppConfiguration appConfiguration;
    public AppConfigurationStatisticsEnricher(
        IAppConfigurationRegistry appConfigurationRegistry,
        IAppConfiguration appConfiguration)
    {
        this.appConfigurationRegistry = appConfigurationRegistry;
        this.appConfiguration = appConfiguration;
    }
    public void Enrich(Statistic statistic)
    {
        var appConfigurationInformation = statistic.ClientInformation.AppConfigurationInformation;
        // The type argument picks the type used for both the registry lookup and the value lookup;
        // only the SSO domain is read as a string.
        appConfigurationInformation.B2BBlockFreeUsageSetting = Map<bool>("free.app.usage.blocked");
        appConfigurationInformation.InstallerSuppressInstallationPageSetting = Map<bool>("installer.suppressInstallPage");
        appConfigurationInformation.InstallerSuppressUninstallationPageSetting = Map<bool>("installer.suppressUninstallPage");
        appConfigurationInformation.LoginUseInternalBrowserSetting = Map<bool>("login.internalBrowser");
        appConfigurationInformation.LoginSsoDomainSetting = Map<string>("sso.domain");
        appConfigurationInformation.OnboardingDisabledSetting = Map<bool>("onboarding.disabled");
        appConfigurationInformation.ProxySetting = Map<bool>("proxy.active");
    }
    private AppConfigurationUsageLevel Map<T>(string settingName)
    {
        var setting = appConfigurationRegistry.GetAppConfigurationSettingByName<T>(settingName);
        // A name for which the registry returns no setting is reported as not set, not as
        // unsupported.
        if (setting is null)
        {
            return AppConfigurationUsageLevel.SettingNotSet;
        }
        var defaultValue = setting.DefaultValue;
        // A value equal to the default counts as not set even if some source supplied it
        // explicitly. For example, a bool setting with default false that is configured as false
        // yields SettingNotSet. Equals also copes with null and boxed values.
        if (Equals(appConfiguration.GetValueOrDefault<T>(settingName, defaultValue), defaultValue))
        {
            return AppConfigurationUsageLevel.SettingNotSet;
        }
        var source = appConfiguration.GetSource(settingName);
        // Values from LocalState are treated as not set, and any source without a mapping becomes
        // SettingNotSupported.
        return source switch
        {
            AppConfigurationSource.EnvironmentVariable => AppConfigurationUsageLevel.SetByEnvString,
            AppConfigurationSource.Ad => AppConfigurationUsageLevel.SetByAd,
            AppConfigurationSource.HKLM => AppConfigurationUsageLevel.SetByHKLM,
            AppConfigurationSource.HKCU => AppConfigurationUsageLevel.SetByHKCU,
            AppConfigurationSource.ConfigFile => AppConfigurationUsageLevel.SetByFile,
            AppConfigurationSource.LocalState => AppConfigurationUsageLevel.SettingNotSet,
            _ => AppConfigurationUsageLevel.SettingNotSupported,
        };
    }
}
