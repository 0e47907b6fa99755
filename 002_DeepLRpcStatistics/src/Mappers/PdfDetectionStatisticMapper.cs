/*
 * Fills a WindowsStatistic with a PDF OCR detection event, its character and page counts, and its
 * OCR languages.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal class PdfDetectionStatisticMapper : IStatisticMapper<PdfDetectionStatistic>
{
    public void Apply(PdfDetectionStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = EventID.PdfOcrDetected;
        // OcrLanguage holds the sorted two-letter codes joined by commas, duplicates kept. For
        // example, en-US, de-DE and en-GB give "de,en,en", and an empty language list gives an
        // empty string.
        statisticToSend.PdfRecognitionData = new PdfRecognitionData
        {
            CharacterCount = (uint)statisticToMap.CharacterCount,
            OcrLanguage = string.Join(",", statisticToMap.OcrLanguages.Select(lang => lang.TwoLetterISOLanguageName).OrderBy(x => x)),
            PageCount = (uint)statisticToMap.PageCount,
        };
    }
}
