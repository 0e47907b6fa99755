/*
 * Stamps the statistic with the instance id and version details from the app info, and adds
 * process and OS bitness taken from the runtime.
 */
using DeepL.Models.App;
using System;

namespace DeepL.Models.Statistics.Enricher;
public sealed class AppInfoStatisticEnricher : IStatisticEnricher
{
    private readonly IAppInfo appInfo;
    public AppInfoStatisticEnricher(IAppInfo appInfo)
    {
        this.appInfo = appInfo;
    }
    public void Enrich(Statistic statistic)
    {
        statistic.InstanceId = appInfo.InstanceId;

        statistic.ClientInformation.VersionInformation.AppVersion = appInfo.Version;
        statistic.ClientInformation.VersionInformation.AppSemanticVersion = appInfo.SemanticVersion;
        statistic.ClientInformation.VersionInformation.OsVersion = appInfo.OsVersion;
        statistic.ClientInformation.VersionInformation.EnvironmentVersion = appInfo.EnvironmentVersion;

        // The three core version fields are always written as null, which overwrites anything
        // already on the statistic.
        statistic.ClientInformation.VersionInformation.CoreDesktopVersion = null;
        statistic.ClientInformation.VersionInformation.CoreAppVersion = null;
        statistic.ClientInformation.VersionInformation.CoreRegistryVersion = null;

        // The two bitness flags can differ. For example, a 32-bit process on a 64-bit OS gives
        // false and true.
        statistic.ClientInformation.VersionInformation.IsApp64Bit = Environment.Is64BitProcess;
        statistic.ClientInformation.VersionInformation.IsOs64Bit = Environment.Is64BitOperatingSystem;

        // The installer field is fixed to NoInstaller whatever the app info says.
        statistic.ClientInformation.VersionInformation.Installer = VersionInformation.InstallerVersion.NoInstaller;

    }
}
