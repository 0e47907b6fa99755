/*
 * Reports a finished file download as a FileDownloaded event carrying the file's extension,
 * success flag and size.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;
using System.IO;

namespace DeepL.Rpc.Statistics.Mappers;

internal sealed class DownloadStatisticMapper : IStatisticMapper<DownloadStatistic>
{
    /// <inheritdoc />
    public void Apply(DownloadStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = EventID.FileDownloaded;

        // The extension drops its leading dot, so "report.docx" sends "docx", and a name without
        // an extension sends an empty string.
        statisticToSend.DownloadData = new DownloadData
        {
            FileExtension = Path.GetExtension(statisticToMap.Filename).TrimStart('.'),
            IsSuccess = statisticToMap.IsSuccess,
            FileSizeBytes = (uint)statisticToMap.FileSizeInBytes,
        };
    }
}
