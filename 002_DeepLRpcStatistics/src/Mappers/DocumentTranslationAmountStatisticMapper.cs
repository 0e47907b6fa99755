/*
 * Turns a document-amount statistic into a Windows analytics event. It tags the outgoing message
 * with the amount-updated event ID and records the document count as its file count.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class DocumentTranslationAmountStatisticMapper
    : IStatisticMapper<DocumentTranslationAmountStatistic>
{
    public void Apply(
        DocumentTranslationAmountStatistic statisticToMap, 
        WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = EventID.WinDocumentTranslationAmountUpdated;
        statisticToSend.DocumentAmountData = new DocumentAmountData
        {
            NumberOfFiles = (uint)statisticToMap.DocumentAmount,
        };
    }
}
