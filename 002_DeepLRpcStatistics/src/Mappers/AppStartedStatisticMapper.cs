/*
 * Turns an app-start statistic into an AppStarted event. Its payload lists the feature usage
 * history as one protobuf record per source record, each holding the feature, the account type and
 * the last-used time.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;
using Google.Protobuf.WellKnownTypes;

namespace DeepL.Rpc.Statistics.Mappers;

internal class AppStartedStatisticMapper : IStatisticMapper<AppStartedStatistic>
{
    /// <inheritdoc />
    public void Apply(AppStartedStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = EventID.AppStarted;

        // An empty usage history still produces an AppStartData with an empty record list, so the
        // payload is always present.
        var records = new FeatureUsageHistoryDataList();
        foreach (var appStartedStatisticUsageHistoryRecord in statisticToMap.UsageHistory)
        {
            records.FeatureUsageHistoryRecords.Add(
                new FeatureUsageHistoryData
                {
                    FeatureId = appStartedStatisticUsageHistoryRecord.Feature,
                    UserAccountType = appStartedStatisticUsageHistoryRecord.UserType,
                    LastUsedOn = appStartedStatisticUsageHistoryRecord.LastUsed.ToTimestamp(),
                });
        }

        statisticToSend.AppStartData = new AppStartData
        {
            FeatureUsageHistoryData = records,
        };
    }
}
