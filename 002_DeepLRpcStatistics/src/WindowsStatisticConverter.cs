/*
 * Converts domain statistic models into WindowsStatistic protobuf messages.
 * CreateBaseWindowsStatistic fills the parts that every message shares: identifiers, client and
 * user information, page and active experiments. CreateClientInfos calls one helper per section.
 * Convert then looks up a mapper by the statistic's exact runtime type and lets it add the
 * type-specific fields, returning null when none is registered; ConvertContext returns only the
 * shared part. Installer information goes through a replaceable setter that is switched off for
 * the rest of the converter's lifetime after its first InvalidProgramException.
 */
using DeepL.Pb.Analytics.Windows;
using DeepL.Rpc.Statistics.Mappers;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using AppConfigurationUsageLevel = DeepL.Models.Statistics.AppConfigurationUsageLevel;
using BrowserExtensionStatisticState = DeepL.Models.Statistics.BrowserExtensionStatisticState;
using ClientInformation = DeepL.Models.Statistics.ClientInformation;
using GeometrySize = DeepL.Utilities.Geometry.Size;
using Installer = DeepL.Pb.Analytics.Windows.Installer;
using PbUiTheme = DeepL.Pb.Analytics.Windows.UiTheme;
using PbSize = DeepL.Pb.Analytics.Windows.Size;
using ResolutionInformation = DeepL.Models.Statistics.ResolutionInformation;
using VersionInformation = DeepL.Models.Statistics.VersionInformation;
using ViewTrackingStatistic = DeepL.Models.Statistics.Domain.ViewTrackingStatistic;

namespace DeepL.Rpc.Statistics;

internal sealed class WindowsStatisticConverter : IWindowsStatisticConverter, IContainerInstance
{
    /// <summary>
    /// Defaults to SetInstallerInformation. Any exception it throws other than
    /// InvalidProgramException reaches the caller of Convert.
    /// </summary>
    internal Action<ClientInformation, ClientInfos> InstallerInformationSetter { get; set; } = SetInstallerInformation;

    private readonly IDictionary<Type, IStatisticMapper> mappers;
    private readonly ILogger logger;
    /// <summary>
    /// Stays 0 until the installer setter first throws InvalidProgramException, then stays 1; it is
    /// an int so Interlocked and Volatile can work on it.
    /// </summary>
    private int isInstallerInformationBroken;

    public WindowsStatisticConverter(IEnumerable<IStatisticMapper> mappers, ILogger logger)
    {
        // Keyed by the type each mapper reports; if two mappers report the same type, ToDictionary
        // throws ArgumentException and construction fails.
        this.mappers = mappers.ToDictionary(
                                static mapper => mapper.GetStatisticType(),
                                static mapper => mapper);

        this.logger = logger;
    }

    public WindowsStatistic? Convert(Models.Statistics.Statistic statistic)
    {
        // The base message is built before the lookup, so an unmapped statistic still runs all
        // client mapping, including any exceptions, before null is returned.
        var windowsStatistic = CreateBaseWindowsStatistic(statistic);

        // GetType gives the exact runtime type, so a statistic derived from a mapped type finds no
        // mapper unless its own type is registered.
        var statisticType = statistic.GetType();
        if (!this.mappers.TryGetValue(statisticType, out var mapper))
        {
            return null;
        }

        // The mapper receives the already filled message and writes its fields into it.
        mapper.Apply(statistic, windowsStatistic);

        return windowsStatistic;
    }

    private WindowsStatistic CreateBaseWindowsStatistic(Models.Statistics.Statistic statistic)
    {
        // PageId is mapped only for ViewTrackingStatistic; every other statistic gets
        // PageID.Unspecified.
        var windowsStatistic = new WindowsStatistic
        {
            InstanceId = statistic.InstanceId.ToString("d"),
            ClientInfos = this.CreateClientInfos(statistic),
            UserInfos = AddUserInfos(statistic),
            SessionId = statistic.SessionId.ToString(),
            PageId = statistic is ViewTrackingStatistic viewTrackingStatistic ? ViewOpenedKindMapper.Map(viewTrackingStatistic.ViewOpenedKind) : PageID.Unspecified
        };
        // Variant A becomes 1 and every other variant 2, so an experiment in variant B is sent as
        // 2; Id and Breakout are cast to uint.
        windowsStatistic.ClientExperiments.AddRange(
            statistic.ActiveExperiments.Select(e => new ExperimentInfos
            {
                Id = (uint)e.Id,
                Variant = e.Variant == Utilities.ABExperimentation.AbVariant.A ? 1u : 2u,
                Breakout = (uint)e.Breakout
            }));
        return windowsStatistic;
    }

    /// <summary>
    /// Builds the same shared part as Convert but never returns null, so it also works for
    /// statistic types without a mapper.
    /// </summary>
    public WindowsStatistic? ConvertContext(Models.Statistics.Statistic statistic)
    {
        return CreateBaseWindowsStatistic(statistic);
    }

    private ClientInfos CreateClientInfos(
        Models.Statistics.Statistic statistic)
    {
        var clientInfos = new ClientInfos();

        var clientInformation = statistic.ClientInformation;

        clientInfos.InterfaceLanguage = clientInformation.InterfaceLanguage.Name;
        clientInfos.OsLanguage = clientInformation.OsLanguage.Name;
        clientInfos.UiTheme = MapUiTheme(clientInformation.UserUiTheme);
        clientInfos.OsTheme = MapUiTheme(clientInformation.OsUiTheme);
        clientInfos.TextScaleFactor = clientInformation.AccessibilityTextScalingFactor;

        // Any value other than Present or Accessible, including unknown ones, is sent as None.
        clientInfos.AdminStatus = clientInformation.Admin switch
        {
            ClientInformation.AdminState.Present => AdminStatus.Present,
            ClientInformation.AdminState.Accessible => AdminStatus.Accessible,
            _ => AdminStatus.None
        };

        SetVersionInformation(clientInformation, clientInfos);

        SetResolutionInformation(clientInformation, clientInfos);

        SetSettingsInformation(clientInformation, clientInfos);

        // May leave installer fields unset; see TrySetInstallerInformation.
        TrySetInstallerInformation(clientInformation, clientInfos);

        // Throws ArgumentOutOfRangeException for an unknown usage level, which aborts the whole
        // conversion.
        SetAppConfigurationInformation(clientInformation, clientInfos);

        // Must run after SetVersionInformation; when the model has no AppVersion, AppBuild gets
        // whatever value AppVersion was left with.
        clientInfos.AppBuild = clientInfos.AppVersion;

        return clientInfos;
    }

    /// <summary>
    /// Unknown themes map to NotSet instead of failing.
    /// </summary>
    private static PbUiTheme MapUiTheme(ClientInformation.StatisticUiTheme statisticUiTheme)
    {
        return statisticUiTheme switch
        {
            ClientInformation.StatisticUiTheme.Light => PbUiTheme.Light,
            ClientInformation.StatisticUiTheme.Dark => PbUiTheme.Dark,
            ClientInformation.StatisticUiTheme.HighContrast => PbUiTheme.HighContrast,
            _ => PbUiTheme.NotSet
        };
    }

    private static void SetResolutionInformation(ClientInformation clientInformation, ClientInfos infos)
    {
        // Both sizes go through ToPbSize, so a missing size is sent as 0 by 0.
        infos.ResolutionInfos = MapSizeInformation(clientInformation.ResolutionInformation);
    }

    private static ResolutionInfos MapSizeInformation(ResolutionInformation resolutionInformation) =>
        new()
        {
            ScreenSize = ToPbSize(resolutionInformation.ScreenInfo),
            WindowSize = ToPbSize(resolutionInformation.WindowInfo),
        };

    private static void SetVersionInformation(ClientInformation clientInformation, ClientInfos infos)
    {
        var versionInformation = clientInformation.VersionInformation;

        // The null-conditional chains here and below skip the assignment when the source is null,
        // so that field keeps its default.
        versionInformation.AppVersion?.ToString().Apply(x => infos.AppVersion = x);

        versionInformation.AppSemanticVersion.Apply(x => infos.AppFullVersion = x, onNull: null);
        // OsVersion is the only version string with an explicit empty-string fallback.
        infos.OsVersion = versionInformation.OsVersion ?? string.Empty;
        // The environment and core versions use ToSemanticVersionString, while AppVersion above
        // uses plain ToString.
        versionInformation.EnvironmentVersion?.ToSemanticVersionString().Apply(
            x => infos.EnvironmentVersion = x,
            onNull: null);
        versionInformation.CoreAppVersion?.ToSemanticVersionString().Apply(
            x => infos.CoreAppVersion = x,
            onNull: null);
        versionInformation.CoreDesktopVersion?.ToSemanticVersionString().Apply(
            x => infos.CoreDesktopVersion = x,
            onNull: null);
        versionInformation.CoreRegistryVersion?.ToSemanticVersionString().Apply(
            x => infos.CoreRegisteredVersion = x,
            onNull: null);
        versionInformation.IsApp64Bit.Apply(x => infos.IsApp64Bit = x);
        versionInformation.IsOs64Bit.Apply(x => infos.IsOs64Bit = x);
        // Installer versions other than Full and Lite become Unknown.
        infos.Installer = versionInformation.Installer switch
        {
            VersionInformation.InstallerVersion.Full => Installer.Full,
            VersionInformation.InstallerVersion.Lite => Installer.Lite,
            _ => Installer.Unknown
        };
    }

    private static void SetSettingsInformation(
        ClientInformation clientInformation,
        ClientInfos infos)
    {
        var settingsInformation = clientInformation.SettingsInformation;

        // UseInstantViewer is always false and DocumentTranslationViewType is always Windowed,
        // whatever the settings say; UseFloatingIcon comes from UseAssistant. Accepted consent
        // maps to Active, Declined to Inactive and anything else to Undefined.
        infos.SettingsInfos =
            new SettingsInfos
            {
                UseDefaultShortcut = settingsInformation.UseDefaultShortcut,
                ShortcutDeactivated = settingsInformation.ShortcutDeactivated,
                UseProxy = settingsInformation.UseProxy,
                UseInstantViewer = false,
                UseCaptureScreen = settingsInformation.UseCaptureScreen,
                TranslationHistoryActivation = settingsInformation.TranslationHistoryActivation switch
                {
                    Models.TranslationHistory.TranslationHistoryUserConsentState.Accepted => TranslationHistoryActivation.Active,
                    Models.TranslationHistory.TranslationHistoryUserConsentState.Declined => TranslationHistoryActivation.Inactive,
                    _ => TranslationHistoryActivation.Undefined
                },
                UseFloatingIcon = settingsInformation.UseAssistant,
                QuickAccessMode = settingsInformation.QuickAccessStatisticMode switch
                {
                    Models.Statistics.QuickAccessStatisticMode.MultiLanguageTranslation => QuickAccessMode.MultiLanguageTranslation,
                    Models.Statistics.QuickAccessStatisticMode.SingleLanguageTranslation => QuickAccessMode.SingleLanguageTranslation,
                    _ => QuickAccessMode.Undefined
                },
                TranslateTextShortcutValue = settingsInformation.TranslateTextShortcutValue,
                RewriteTextShortcutValue = settingsInformation.RewriteTextShortcutValue,
                ScreenCaptureTextShortcutValue = settingsInformation.ScreenCaptureShortcutValue,
                DocumentTranslationViewType = DocumentTranslationViewType.Windowed,
                ChromeBrowserExtensionStatus = Map(settingsInformation.ChromeExtensionState),
                EdgeBrowserExtensionStatus = Map(settingsInformation.EdgeExtensionState),
                FirefoxBrowserExtensionStatus = Map(settingsInformation.FirefoxExtensionState),
            };
    }

    private void TrySetInstallerInformation(ClientInformation clientInformation, ClientInfos infos)
    {
        // Once the flag is set, installer mapping is skipped for every later statistic.
        if (Volatile.Read(in isInstallerInformationBroken) == 1)
        {
            return;
        }

        try
        {
            // If the setter fails part-way, the fields it already assigned stay on infos.
            this.InstallerInformationSetter(clientInformation, infos);
        }
        catch (InvalidProgramException ex)
        {
            // Exchange returns the previous value, so only the call that flips the flag from 0 to
            // 1 logs, even when several threads fail at once.
            if (Interlocked.Exchange(ref isInstallerInformationBroken, 1) == 0)
            {
                this.logger.Warning(ex, "Sending statistics without installer information");
            }
        }
    }

    private static void SetInstallerInformation(ClientInformation clientInformation, ClientInfos infos)
    {
        var installerInformation = clientInformation.InstallerInformation;

        // Unrecognized installation paths become Unknown.
        infos.InstalledDirectory = installerInformation.InstallationPath switch
        {
            Models.Statistics.InstallationPathState.DefaultPath => InstalledDirectory.DefaultPath,
            Models.Statistics.InstallationPathState.CustomPath => InstalledDirectory.CustomPath,
            _ => InstalledDirectory.Unknown
        };
        infos.IsAutorunEnabled = installerInformation.IsAutorunEnabled;
        // Unlike the other switches here, an unrecognized installation mode falls back to Full,
        // not to an unknown value.
        infos.InstallationMode = installerInformation.InstallationMode switch
        {
            Models.Statistics.InstallationMode.WithoutShortcuts => InstallationMode.WithoutShortcuts,
            Models.Statistics.InstallationMode.PortableFull => InstallationMode.PortableFull,
            Models.Statistics.InstallationMode.PortableLite => InstallationMode.PortableLite,
            _ => InstallationMode.Full
        };
        // Only Other and Silent are kept; every other source becomes Unknown.
        infos.InstallationSource = installerInformation.InstallationSource switch
        {
            Models.Statistics.InstallationSource.Other => InstallationSource.Other,
            Models.Statistics.InstallationSource.Silent => InstallationSource.Silent,
            _ => InstallationSource.Unknown
        };
    }

    private static void SetAppConfigurationInformation(ClientInformation clientInformation, ClientInfos infos)
    {
        var info = clientInformation.AppConfigurationInformation;

        // Each setting goes through the usage-level Map, which throws on any value outside its
        // seven cases.
        infos.AppConfigurationInfos = new AppConfigurationInfos
        {
            AppConfigurationB2BBlockFreeUsage = Map(info.B2BBlockFreeUsageSetting),
            AppConfigurationInstallerSuppressInstallationPage = Map(info.InstallerSuppressInstallationPageSetting),
            AppConfigurationInstallerSuppressUninstallPage = Map(info.InstallerSuppressUninstallationPageSetting),
            AppConfigurationLoginInternalBrowser = Map(info.LoginUseInternalBrowserSetting),
            AppConfigurationLoginSsoDomain = Map(info.LoginSsoDomainSetting),
            AppConfigurationOnboardingDisabled = Map(info.OnboardingDisabledSetting),
            AppConfigurationProxy = Map(info.ProxySetting),
        };
    }

    /// <summary>
    /// Every field comes from the statistic's UserInformation except AccountTeamStatusData, which
    /// is always NotAssignedToTeam; unrecognized login states become Unspecified.
    /// </summary>
    private static UserInfos AddUserInfos(Models.Statistics.Statistic statistic) =>
        new()
        {
            LoginState = statistic.ClientInformation.UserInformation.State switch
            {
                Models.Statistics.UserInformation.LoginState.LoggedOut => LoginState.LoggedOut,
                Models.Statistics.UserInformation.LoginState.UserToken => LoginState.UserToken,
                Models.Statistics.UserInformation.LoginState.SsoToken => LoginState.SsoToken,
                Models.Statistics.UserInformation.LoginState.SignatureUserToken => LoginState.SignatureUserToken,
                _ => LoginState.Unspecified
            },
            ServiceLevelTranslator = Map(statistic.ClientInformation.UserInformation.TranslatorServiceLevel),
            ServiceLevelWrite = Map(statistic.ClientInformation.UserInformation.WriteServiceLevel),
            AccountTeamStatusData = UserAccountTeamStatus.NotAssignedToTeam,
            AccountData = new UserAccountData
            {
                AccountId = Map(statistic.ClientInformation.UserInformation.UserId),
                OrganisationId = statistic.ClientInformation.UserInformation.OrganisationId
            },
            ProUser = statistic.ClientInformation.UserInformation.IsProUser,
        };

    /// <summary>
    /// Both null and Guid.Empty become an empty string; any other value is written in the default
    /// hyphenated Guid format.
    /// </summary>
    private static string Map(Guid? guid) =>
        guid.HasValue && !Guid.Empty.Equals(guid) ? guid.ToString() ?? string.Empty : string.Empty;

    /// <summary>
    /// A null service level falls into the discard arm and becomes Unspecified.
    /// </summary>
    private static UserServiceLevel Map(Models.Statistics.UserInformation.UserServiceLevel? userServiceLevel) =>
        userServiceLevel switch
        {
            Models.Statistics.UserInformation.UserServiceLevel.Free => UserServiceLevel.Free,
            Models.Statistics.UserInformation.UserServiceLevel.Business => UserServiceLevel.Business,
            Models.Statistics.UserInformation.UserServiceLevel.Premium => UserServiceLevel.Premium,
            _ => UserServiceLevel.Unspecified
        };

    /// <summary>
    /// Any state not listed, including an absent extension, is reported as NotPresent.
    /// </summary>
    private static BrowserExtensionStatus Map(BrowserExtensionStatisticState browserExtensionState) =>
        browserExtensionState switch
        {
            BrowserExtensionStatisticState.Present => BrowserExtensionStatus.Present,
            BrowserExtensionStatisticState.Activated => BrowserExtensionStatus.Activated,
            BrowserExtensionStatisticState.Disconnected => BrowserExtensionStatus.Disconnected,
            _ => BrowserExtensionStatus.NotPresent
        };

    /// <summary>
    /// This is the only Map without a fallback: an undefined enum value throws
    /// ArgumentOutOfRangeException, which propagates out of both Convert and ConvertContext.
    /// </summary>
    private static AppConfigurationSettingUsageLevel Map(AppConfigurationUsageLevel usageLevel) =>
        usageLevel switch
        {
            AppConfigurationUsageLevel.Unset => AppConfigurationSettingUsageLevel.AppConfigurationSettingUsageUnset,
            AppConfigurationUsageLevel.Local => AppConfigurationSettingUsageLevel.AppConfigurationSettingUsageLocal,
            AppConfigurationUsageLevel.MunichPolicy => AppConfigurationSettingUsageLevel.AppConfigurationSettingUsageMunichPolicy,
            AppConfigurationUsageLevel.LocalAndMunichPolicy => AppConfigurationSettingUsageLevel.AppConfigurationSettingUsageLocalMunichPolicy,
            AppConfigurationUsageLevel.EnterpriseResource => AppConfigurationSettingUsageLevel.AppConfigurationSettingUsageEnterprisResource,
            AppConfigurationUsageLevel.EnterpriseResourceAndLocal => AppConfigurationSettingUsageLevel.AppConfigurationSettingUsageEnterprisResourceLocal,
            AppConfigurationUsageLevel.EnterpriseResourceAndMunichPolicy => AppConfigurationSettingUsageLevel.AppConfigurationSettingUsageEnterprisResourceMunichPolicy,
            _ => throw new ArgumentOutOfRangeException(nameof(usageLevel), usageLevel, null),
        };

    /// <summary>
    /// A null size yields 0 by 0; present dimensions are cast to uint.
    /// </summary>
    internal static PbSize ToPbSize(GeometrySize? size) =>
        new()
        {
            Width = (uint)(size?.Width ?? 0),
            Height = (uint)(size?.Height ?? 0),
        };
}
