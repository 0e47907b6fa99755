/*
 * Pairs a converted WindowsStatistic with its occurrence time and origin, which defaults to
 * Native.
 */
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics {
    public sealed record PreparedStatistic(
        WindowsStatistic WindowsStatistic,
        DateTime         OccurredAt,
        StatisticOrigin  Origin = StatisticOrigin.Native );
}
