/*
 * Marks the outgoing message as a HistoryUserBackClick event; no field of the back-click statistic
 * is copied.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal sealed class TranslationHistoryBackClickStatisticMapper : IStatisticMapper<TranslationHistoryBackClickStatistic>
{
    public void Apply(TranslationHistoryBackClickStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = EventID.HistoryUserBackClick;
    }
}
