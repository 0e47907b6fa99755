/*
 * Records an attempt to insert into a text field. Every InsertStatistic yields the same event ID.
 * The payload carries the target process name, what triggered the insert and whether it succeeded.
 */
namespace DeepL.Rpc.Statistics.Mappers;

using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

internal class InsertStatisticMapper : IStatisticMapper<InsertStatistic>
{
    public void Apply(InsertStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = EventID.WindowsTranslationInsertTextIntoTextField;
        // A trigger other than DownloadTranslation or InputTranslation is sent as Unspecified.
        statisticToSend.InsertIntoData = new InsertToData
        {
            ProcessName = statisticToMap.ProcessName,
            InsertToTrigger = statisticToMap.Trigger switch
            {
                InsertStatistic.InsertTrigger.DownloadTranslation => InsertToTrigger.DownloadTranslation,
                InsertStatistic.InsertTrigger.InputTranslation => InsertToTrigger.InputTranslation,
                _ => InsertToTrigger.Unspecified,
            },
            InsertToSuccessful = statisticToMap.WasSuccessful
        };
    }
}
