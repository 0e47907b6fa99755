/*
 * Records an app-start statistic that carries a list of feature usage records, each naming a
 * feature, a user type and when it was last used.
 */
using System;
using System.Collections.Generic;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// Represents a statistic about how the Windows app was started.
/// </summary>
public class AppStartedStatistic : Statistic
{
    public List<FeatureUsageHistoryRecord> UsageHistory { get; }
                                                                        
    public AppStartedStatistic()
    {
        UsageHistory = new List<FeatureUsageHistoryRecord>();
    }

    public AppStartedStatistic(List<FeatureUsageHistoryRecord> usageHistory)
    {
        // The caller's list is stored by reference, with no null check.
        UsageHistory = usageHistory;
    }
}


public record FeatureUsageHistoryRecord(string Feature, string UserType, DateTimeOffset LastUsed);
