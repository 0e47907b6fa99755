/*
 * Converts an OCR text-detection statistic into a Windows analytics message. Success or failure
 * picks the event ID. A freshly built ScreenCaptureRecognitionData records the image size, the
 * trigger and the detection languages. The optional character count, confidence and OCR language
 * are added only when present.
 */
namespace DeepL.Rpc.Statistics.Mappers;

using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;
using System.Linq;

internal class ImageTextDetectionStatisticMapper : IStatisticMapper<ImageTextDetectionStatistic>
{
    public void Apply(ImageTextDetectionStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = statisticToMap.UserAction switch
        {
            ImageTextDetectionStatistic.Action.DetectionSuccess => EventID.WindowsTranslationImageTextDetectionSuccess,
            ImageTextDetectionStatistic.Action.DetectionFailure => EventID.WindowsTranslationImageTextDetectionFail,
            _ => EventID.EventIdUnknown,
        };

        // This assignment replaces any earlier ScreenCaptureRecognitionData, so the optional
        // fields below must be set after it. Width and height are cast to uint, so they are taken
        // to be non-negative. Detection languages are joined by commas with no spaces, such as
        // "en,de", and an empty list gives an empty string.
        statisticToSend.ScreenCaptureRecognitionData = new ScreenCaptureRecognitionData
        {
            ImageSize = new Size
            {
                Width = (uint)statisticToMap.ImageWidth,
                Height = (uint)statisticToMap.ImageHeight,
            },
            Trigger = statisticToMap.UserTrigger switch
            {
                ImageTextDetectionStatistic.Trigger.Translate => ScreenCaptureTrigger.Translate,
                ImageTextDetectionStatistic.Trigger.Copy => ScreenCaptureTrigger.Copy,
                ImageTextDetectionStatistic.Trigger.HoverSpell => ScreenCaptureTrigger.HoverSpell,
                ImageTextDetectionStatistic.Trigger.Settings => ScreenCaptureTrigger.Settings,
                ImageTextDetectionStatistic.Trigger.AutoTranslate => ScreenCaptureTrigger.AutoTranslate,
                _ => ScreenCaptureTrigger.Unspecified
            },
            OcrDetectionLanguages = string.Join(",", statisticToMap.DetectionLanguages.Select(lang => lang.TwoLetterISOLanguageName))
        };

        // A null count leaves CharacterCount unset rather than reporting zero.
        if (statisticToMap.CharacterCount != null)
        {
            statisticToSend.ScreenCaptureRecognitionData.CharacterCount = (uint)statisticToMap.CharacterCount;
        }

        if (statisticToMap.Confidence != null)
        {
            statisticToSend.ScreenCaptureRecognitionData.OcrConfidence = (float)statisticToMap.Confidence;
        }

        // Only this OCR language is trimmed; the joined detection languages above are not.
        if (statisticToMap.OcrLanguage != null)
        {
            statisticToSend.ScreenCaptureRecognitionData.OcrLanguage = statisticToMap.OcrLanguage.TwoLetterISOLanguageName.Trim();
        }
    }
}
