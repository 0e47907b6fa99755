/*
 * Marks the outgoing WindowsStatistic as a PdfDropped event; no field of the dropped-file
 * statistic is copied.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class PdfFileDroppedStatisticMapper : IStatisticMapper<PdfFileDroppedStatistic>
{
    public void Apply(PdfFileDroppedStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = EventID.PdfDropped;
    }
}
