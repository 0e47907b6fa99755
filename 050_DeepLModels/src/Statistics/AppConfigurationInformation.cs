/*
 * Holds the level at which each of seven managed app configuration settings was set; every
 * property starts at Unset, the enum's zero value, so a setting no enricher assigns reads as
 * unset.
 */
namespace DeepL.Models.Statistics;

/// <summary>
/// Where each managed app configuration setting was set.
/// </summary>
public sealed class AppConfigurationInformation
{
    public AppConfigurationUsageLevel B2BBlockFreeUsageSetting { get; set; }

    public AppConfigurationUsageLevel InstallerSuppressInstallationPageSetting { get; set; }

    public AppConfigurationUsageLevel InstallerSuppressUninstallationPageSetting { get; set; }

    public AppConfigurationUsageLevel LoginUseInternalBrowserSetting { get; set; }

    public AppConfigurationUsageLevel LoginSsoDomainSetting { get; set; }

    public AppConfigurationUsageLevel OnboardingDisabledSetting { get; set; }

    public AppConfigurationUsageLevel ProxySetting { get; set; }
}
