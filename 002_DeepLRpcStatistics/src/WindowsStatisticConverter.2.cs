/*
 * Converts a domain Statistic into a WindowsStatistic analytics message in two stages. First, the
 * fields every statistic shares are filled here: instance, session, client, user and experiment
 * data. Then a mapper, chosen by the statistic's exact runtime type, adds the fields specific to
 * that type. The static helpers each translate one domain enum or object into its message
 * counterpart, and most fall back to an Unknown value for input they don't match. App
 * configuration usage levels are the exception: an unlisted level throws. A statistic whose type
 * has no registered mapper produces null.
 */
using DeepL.Models.Statistics;
using DeepL.Models.Statistics.Domain;
using DeepL.Models.TranslationHistory;
using DeepL.Pb.Analytics.Windows;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Geometry;
using AccountData = DeepL.Pb.Analytics.Windows.UserAccountData;
using ClientInfos = DeepL.Pb.Analytics.Windows.ClientInfos;
using ClientInformation = DeepL.Models.Statistics.ClientInformation;
using InstallationMode = DeepL.Models.Statistics.InstallationMode;
using InstallationSource = DeepL.Models.Statistics.InstallationSource;
using ResolutionInfos = DeepL.Pb.Analytics.Windows.ResolutionInfos;
using ResolutionInformation = DeepL.Models.Statistics.ResolutionInformation;
using SettingsInfos = DeepL.Pb.Analytics.Windows.SettingsInfos;
using VersionInformation = DeepL.Models.Statistics.VersionInformation;

namespace DeepL.Rpc.Statistics;

internal sealed class WindowsStatisticConverter : IWindowsStatisticConverter, IContainerInstance
{
    private readonly IDictionary<Type, IStatisticMapper> mappers;

    public WindowsStatisticConverter(IEnumerable<IStatisticMapper> mappers)
    {
        // The dictionary is keyed by the type each mapper reports. ToDictionary throws if two
        // mappers report the same type, so construction fails on duplicates.
        this.mappers = mappers.ToDictionary(mapper => mapper.GetStatisticType(), mapper => mapper);
    }

    public WindowsStatistic? Convert(Statistic statistic)
    {
        // The shared part is built before the mapper lookup, so this work is done even for
        // statistics that end up as null.
        var windowsStatistic = CreateBaseWindowsStatistic(statistic);

        var type = statistic.GetType();
        // The lookup uses the exact runtime type, so a subclass without its own mapper yields null
        // even if its base type has one, and the message built above is discarded.
        if (!mappers.TryGetValue(type, out var converter))
        {
            return null;
        }

        // The mapper writes into the same message that already holds the shared fields.
        converter.Apply(statistic, windowsStatistic);

        return windowsStatistic;
    }

    private static WindowsStatistic CreateBaseWindowsStatistic(Statistic statistic)
    {
        // The "d" format writes the instance GUID as 32 hex digits in groups separated by hyphens.
        var baseStatistic = new WindowsStatistic
        {
            InstanceId = statistic.InstanceId.ToString("d"),
            ClientInfos = CreateClientInfos(statistic),
            UserInfos = AddUserInfos(statistic),
            SessionId = statistic.SessionId.ToString()
        };

        // Only view-tracking statistics carry a page id; every other statistic sends 0.
        baseStatistic.PageId = statistic is ViewTrackingStatistic viewTrackingStatistic
            ? Mappers.ViewOpenedKindMapper.Map(viewTrackingStatistic.ViewOpenedKind)
            : 0;

        // Variant A is encoded as 1 and every other variant as 2; experiment ids and breakouts are
        // cast to unsigned.
        baseStatistic.ClientExperiments.AddRange(
            statistic.ActiveExperiments.Select(e => new ExperimentInfos
            {
                Id = (uint)e.Id,
                Variant = e.Variant == Utilities.ABExperimentation.AbVariant.A ? 1u : 2u,
                Breakout = (uint)e.Breakout
            }));

        return baseStatistic;
    }

    /// <summary>
    /// Fills the client section in two steps. It first sets the language names, the two themes,
    /// text scaling and admin state directly. It then calls the Set helpers for the version,
    /// resolution, settings, installer and app configuration parts.
    /// </summary>
    private static ClientInfos CreateClientInfos(Statistic statistic)
    {
        var infos = new ClientInfos();
        var clientInformation = statistic.ClientInformation;

        infos.InterfaceLanguage = clientInformation.InterfaceLanguage.Name;
        infos.OsLanguage = clientInformation.OsLanguage.Name;
        infos.UiTheme = MapUiTheme(clientInformation.UserUiTheme);
        infos.OsTheme = MapUiTheme(clientInformation.OsUiTheme);
        infos.TextScaleFactor = clientInformation.AccessibilityTextScalingFactor;

        // Any admin state other than the two known ones, including unlisted values, is sent as
        // Unknown.
        infos.AdminStatus = clientInformation.Admin switch
        {
            ClientInformation.AdminState.NonAdmin => AdminStatus.Nonadmin,
            ClientInformation.AdminState.Admin => AdminStatus.Admin,
            _ => AdminStatus.Unknown
        };

        // Version information must be set before the AppBuild line below, which copies AppVersion.
        SetVersionInformation(clientInformation, infos);
        SetResolutionInformation(clientInformation, infos);
        SetSettingsInformation(clientInformation, infos);
        SetInstallerInformation(clientInformation, infos);
        SetAppConfigurationInformation(clientInformation, infos);

        // AppBuild mirrors AppVersion. When the domain AppVersion is null, AppVersion is not
        // assigned, and AppBuild gets whatever AppVersion already held.
        infos.AppBuild = infos.AppVersion;

        return infos;
    }

    /// <summary>
    /// Used for both the theme the user chose and the OS theme; any theme not listed becomes
    /// Unknown.
    /// </summary>
    private static UiTheme MapUiTheme(ClientInformation.StatisticUiTheme statisticUiTheme) =>
        statisticUiTheme switch
        {
            ClientInformation.StatisticUiTheme.Dark => UiTheme.Dark,
            ClientInformation.StatisticUiTheme.Light => UiTheme.Light,
            ClientInformation.StatisticUiTheme.SystemDefault => UiTheme.Systemdefault,
            _ => UiTheme.Unknown
        };

    private static void SetResolutionInformation(ClientInformation clientInformation, ClientInfos infos)
    {
        var resolutionInformation = clientInformation.ResolutionInformation;
        // Screen size and window size are mapped separately, so one can be 0 by 0 while the other
        // has values.
        infos.ResolutionInfos = MapSizeInformation(resolutionInformation);
    }

    private static ResolutionInfos MapSizeInformation(ResolutionInformation resolutionInformation) =>
        new()
        {
            ScreenSize = MapToWindowsStatisticSize(resolutionInformation.ScreenInfo),
            WindowSize = MapToWindowsStatisticSize(resolutionInformation.WindowInfo)
        };

    /// <summary>
    /// A null size becomes 0 by 0, so a missing screen or window size still produces a size entry;
    /// width and height are cast to uint.
    /// </summary>
    private static Pb.Analytics.Windows.Size MapToWindowsStatisticSize(Utilities.Geometry.Size? size) =>
        new()
        {
            Width = (uint)(size?.Width ?? 0),
            Height = (uint)(size?.Height ?? 0)
        };

    /// <summary>
    /// Optional version fields reached through the null-conditional are assigned only when present;
    /// the OS version and the installer are always assigned.
    /// </summary>
    private static void SetVersionInformation(ClientInformation clientInformation, ClientInfos infos)
    {
        var versionInformation = clientInformation.VersionInformation;

        // If AppVersion is null, the null-conditional skips the whole chain, Apply included, so
        // AppVersion stays unset. The same holds for the four component versions below.
        versionInformation.AppVersion?.ToString()
            .Apply(x => infos.AppVersion = x);
        versionInformation.AppSemanticVersion.Apply(x => infos.AppFullVersion = x);

        // A null OS version is sent as an empty string.
        infos.OsVersion = versionInformation.OsVersion ?? string.Empty;

        versionInformation.EnvironmentVersion?.ToSemanticVersionString()
            .Apply(x => infos.EnvironmentVersion = x);
        versionInformation.CoreAppVersion?.ToSemanticVersionString()
            .Apply(x => infos.CoreAppVersion = x);
        versionInformation.CoreDesktopVersion?.ToSemanticVersionString()
            .Apply(x => infos.CoreDesktopVersion = x);
        versionInformation.CoreRegistryVersion?.ToSemanticVersionString()
            .Apply(x => infos.CoreRegisteredVersion = x);

        versionInformation.IsApp64Bit.Apply(x => infos.IsApp64Bit = x);
        versionInformation.IsOs64Bit.Apply(x => infos.IsOs64Bit = x);

        // Installers other than MSI and EXE are sent as Unknown.
        infos.Installer = versionInformation.Installer switch
        {
            VersionInformation.InstallerVersion.Msi => Installer.Msi,
            VersionInformation.InstallerVersion.Exe => Installer.Exe,
            _ => Installer.Unknown
        };
    }

    private static void SetSettingsInformation(ClientInformation clientInformation, ClientInfos infos)
    {
        var settingsInformation = clientInformation.SettingsInformation;

        // UseInstantViewer is always false and DocumentTranslationViewType is always Browser,
        // whatever the settings hold. UseFloatingIcon takes its value from UseAssistant. For
        // translation history, consent maps to Enabled, an explicit refusal to Disabled, and any
        // other state to Unknown.
        infos.SettingsInfos = new SettingsInfos
        {
            UseDefaultShortcut = settingsInformation.UseDefaultShortcut,
            ShortcutDeactivated = settingsInformation.ShortcutDeactivated,
            UseProxy = settingsInformation.UseProxy,
            UseInstantViewer = false,
            UseCaptureScreen = settingsInformation.UseCaptureScreen,
            TranslationHistoryActivation = settingsInformation.TranslationHistoryActivation switch
            {
                TranslationHistoryUserConsentState.UserConsented => TranslationHistoryActivation
                    .Enabled,
                TranslationHistoryUserConsentState.UserDoesNotWantToConsent =>
                    TranslationHistoryActivation.Disabled,
                _ => TranslationHistoryActivation.Unknown
            },
            UseFloatingIcon = settingsInformation.UseAssistant,
            QuickAccessMode = settingsInformation.QuickAccessStatisticMode switch
            {
                QuickAccessStatisticMode.ClipboardTranslation => QuickAccessMode.Clipboard,
                QuickAccessStatisticMode.TextTranslation => QuickAccessMode.Text,
                _ => QuickAccessMode.Unknown
            },
            TranslateTextShortcutValue = settingsInformation.TranslateTextShortcutValue,
            RewriteTextShortcutValue = settingsInformation.RewriteTextShortcutValue,
            ScreenCaptureTextShortcutValue = settingsInformation.ScreenCaptureShortcutValue,
            DocumentTranslationViewType = DocumentTranslationViewType.Browser,
            ChromeBrowserExtensionStatus = Map(settingsInformation.ChromeExtensionState),
            EdgeBrowserExtensionStatus = Map(settingsInformation.EdgeExtensionState),
            FirefoxBrowserExtensionStatus = Map(settingsInformation.FirefoxExtensionState)
        };
    }

    /// <summary>
    /// Each of the three installer enums is translated separately, and unmatched values fall back
    /// to Unknown; the autorun flag is copied as it is.
    /// </summary>
    private static void SetInstallerInformation(ClientInformation clientInformation, ClientInfos infos)
    {
        var installerInformation = clientInformation.InstallerInformation;

        infos.InstalledDirectory = installerInformation.InstallationPath switch
        {
            InstallationPathState.Default => InstalledDirectory.Default,
            InstallationPathState.Modified => InstalledDirectory.Modified,
            _ => InstalledDirectory.Unknown
        };

        infos.IsAutorunEnabled = installerInformation.IsAutorunEnabled;

        infos.InstallationMode = installerInformation.InstallationMode switch
        {
            InstallationMode.Install => Pb.Analytics.Windows.InstallationMode.Install,
            InstallationMode.Passive => Pb.Analytics.Windows.InstallationMode.Passive,
            InstallationMode.Uninstall => Pb.Analytics.Windows.InstallationMode.Uninstall,
            _ => Pb.Analytics.Windows.InstallationMode.Unknown
        };

        // Only the two priority-based sources are told apart; every other source is reported as
        // Unknown.
        infos.InstallationSource = installerInformation.InstallationSource switch
        {
            InstallationSource.AppWithHigherPriority => Pb.Analytics.Windows.InstallationSource
                .AppWithHigherPriority,
            InstallationSource.AppWithLowerPriority => Pb.Analytics.Windows.InstallationSource
                .AppWithLowerPriority,
            _ => Pb.Analytics.Windows.InstallationSource.Unknown
        };
    }

    private static void SetAppConfigurationInformation(ClientInformation clientInformation, ClientInfos infos)
    {
        var appConfigurationInformation = clientInformation.AppConfigurationInformation;

        // Every setting goes through the usage-level Map below, which throws on a level it does
        // not list. One unlisted value therefore makes the whole Convert call throw.
        infos.AppConfigurationInfos = new AppConfigurationInfos
        {
            AppConfigurationB2BBlockFreeUsage = Map(appConfigurationInformation.B2BBlockFreeUsageSetting),
            AppConfigurationInstallerSuppressInstallationPage =
                Map(appConfigurationInformation.InstallerSuppressInstallationPageSetting),
            AppConfigurationInstallerSuppressUninstallPage =
                Map(appConfigurationInformation.InstallerSuppressUninstallationPageSetting),
            AppConfigurationLoginInternalBrowser = Map(appConfigurationInformation.LoginUseInternalBrowserSetting),
            AppConfigurationLoginSsoDomain = Map(appConfigurationInformation.LoginSsoDomainSetting),
            AppConfigurationOnboardingDisabled = Map(appConfigurationInformation.OnboardingDisabledSetting),
            AppConfigurationProxy = Map(appConfigurationInformation.ProxySetting)
        };
    }

    /// <summary>
    /// Builds the user section entirely from ClientInformation.UserInformation.
    /// </summary>
    private static UserInfos AddUserInfos(Statistic statistic)
    {
        var userInfos = new UserInfos();

        // TranslatorOnly is sent as Connect_only, and states that match no case become Unknown.
        userInfos.LoginState = statistic.ClientInformation.UserInformation.State switch
        {
            UserInformation.LoginState.LoggedIn => LoginState.Logged_in,
            UserInformation.LoginState.LoggedOut => LoginState.Logged_out,
            UserInformation.LoginState.Expired => LoginState.Expired,
            UserInformation.LoginState.TranslatorOnly => LoginState.Connect_only,
            _ => LoginState.Unknown
        };
        // A null service level matches no case and becomes Unknown.
        userInfos.ServiceLevelTranslator = Map(statistic.ClientInformation.UserInformation.TranslatorServiceLevel);
        userInfos.ServiceLevelWrite = Map(statistic.ClientInformation.UserInformation.WriteServiceLevel);


        // The team status is always Unknown, because no domain value feeds it.
        userInfos.AccountTeamStatusData = UserAccountTeamStatus.Unknown;
        // AccountId goes through Map(Guid?), so a missing user id or Guid.Empty is sent as an
        // empty string. OrganisationId is copied unchanged.
        userInfos.AccountData = new AccountData
        {
            AccountId = Map(statistic.ClientInformation.UserInformation.UserId),
            OrganisationId = statistic.ClientInformation.UserInformation.OrganisationId
        };
        userInfos.ProUser = statistic.ClientInformation.UserInformation.IsProUser;
        return userInfos;
    }

    /// <summary>
    /// Null and Guid.Empty both become an empty string; any other GUID is written in ToString's
    /// default hyphenated format.
    /// </summary>
    private static string Map(Guid? guid) =>
        (guid is null || Equals(Guid.Empty, guid)) ? string.Empty : guid?.ToString() ?? string.Empty;

    /// <summary>
    /// Null matches none of the constant cases and falls to the discard, which gives Unknown.
    /// </summary>
    private static UserServiceLevel Map(UserInformation.UserServiceLevel? userServiceLevel) =>
        userServiceLevel switch
        {
            UserInformation.UserServiceLevel.Premium => UserServiceLevel.Premium,
            UserInformation.UserServiceLevel.Free => UserServiceLevel.Free,
            UserInformation.UserServiceLevel.Pro => UserServiceLevel.Pro,
            _ => UserServiceLevel.Unknown
        };

    /// <summary>
    /// Used alike for the Chrome, Edge and Firefox extension states; anything unmatched is reported
    /// as Unknown.
    /// </summary>
    private static BrowserExtensionStatus Map(BrowserExtensionStatisticState browserExtensionState) =>
        browserExtensionState switch
        {
            BrowserExtensionStatisticState.Connected => BrowserExtensionStatus.Connected,
            BrowserExtensionStatisticState.NotConnected => BrowserExtensionStatus.Notconnected,
            BrowserExtensionStatisticState.BrowserNotFound => BrowserExtensionStatus.Browsernotfound,
            _ => BrowserExtensionStatus.Unknown
        };

    /// <summary>
    /// Unlike the other Map overloads, this one has no Unknown fallback: a value outside the seven
    /// listed throws ArgumentOutOfRangeException.
    /// </summary>
    private static AppConfigurationSettingUsageLevel Map(AppConfigurationUsageLevel usageLevel) =>
        usageLevel switch
        {
            AppConfigurationUsageLevel.Default => AppConfigurationSettingUsageLevel.Default,
            AppConfigurationUsageLevel.NoneAutomatic => AppConfigurationSettingUsageLevel.NoneAutomatic,
            AppConfigurationUsageLevel.NoneNotAccepted => AppConfigurationSettingUsageLevel.NoneNotAccepted,
            AppConfigurationUsageLevel.NonePolicyDisabled => AppConfigurationSettingUsageLevel.NonePolicyDisabled,
            AppConfigurationUsageLevel.NonePolicyOff => AppConfigurationSettingUsageLevel.NonePolicyOff,
            AppConfigurationUsageLevel.NonePolicyOmitted => AppConfigurationSettingUsageLevel.NonePolicyOmitted,
            AppConfigurationUsageLevel.NonePolicyRemoved => AppConfigurationSettingUsageLevel.NonePolicyRemoved,
            _ => throw new ArgumentOutOfRangeException(nameof(usageLevel), usageLevel, null)
        };
}
