using DeepL.Models.Statistics;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
///     Contains the statistic that the Windows App has been installed.
/// </summary>
public sealed class InstalledStatistic : Statistic
{
    /// <summary>
    /// Carries no fields; the event type alone marks the installation.
    /// </summary>
    public InstalledStatistic()
    {
    }
}
