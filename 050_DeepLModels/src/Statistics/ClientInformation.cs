/*
 * Collects the client state that travels with each statistic: languages, UI themes, text scaling,
 * admin state and six nested groups of details. The nested groups are created with the object and
 * have no setters, so enrichers fill them in place rather than replacing them.
 */
using System.Globalization;

namespace DeepL.Models.Statistics;

/// <summary>
/// The client's state sent along with every statistic, filled by the statistic enrichers.
/// </summary>
public sealed class ClientInformation
{
    public CultureInfo InterfaceLanguage { get; set; } = CultureInfo.InvariantCulture;

    public CultureInfo OsLanguage { get; set; } = CultureInfo.InvariantCulture;

    public StatisticUiTheme UserUiTheme { get; set; }

    public StatisticUiTheme OsUiTheme { get; set; }

    /// <summary>
    /// 1 means no scaling, the value kept when nothing sets it.
    /// </summary>
    public float AccessibilityTextScalingFactor { get; set; } = 1;

    public AdminState Admin { get; set; }

    public VersionInformation VersionInformation { get; } = new();

    public ResolutionInformation ResolutionInformation { get; } = new();

    public SettingsInformation SettingsInformation { get; } = new();

    public InstallerInformation InstallerInformation { get; } = new();

    public AppConfigurationInformation AppConfigurationInformation { get; } = new();

    public UserInformation UserInformation { get; } = new();

    public enum StatisticUiTheme
    {
        NotSet,
        Light,
        Dark,
        HighContrast,
    }

    public enum AdminState
    {
        Unknown,
        No,
        Present,
        Accessible,
        /// <summary>
        /// Yes is the same value as Present, so both names compare equal.
        /// </summary>
        Yes = Present,
    }
}
