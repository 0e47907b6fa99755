namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// Represents a statistic about which features were already used by a user.
/// </summary>
public class FeatureUsageHistoryStatistic : Statistic
{
    /// <summary>
    /// Carries no fields; the event type alone marks the usage history report.
    /// </summary>
    public FeatureUsageHistoryStatistic()
    {
    }
}
