/*
 * Maps an image-translation statistic to a Windows analytics message. The action chooses the event
 * ID. A new ImageTranslationData always carries an error case and a trigger. The character count,
 * file extension, file size and language fields are filled only when the statistic has them.
 */
namespace DeepL.Rpc.Statistics.Mappers;

using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

internal class ImageTranslationStatisticMapper : IStatisticMapper<ImageTranslationStatistic>
{
    public void Apply(ImageTranslationStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = statisticToMap.UserAction switch
        {
            ImageTranslationStatistic.Action.TranslateClick => EventID.WindowsTranslationImageTranslateClick,
            ImageTranslationStatistic.Action.TranslationError => EventID.WindowsTranslationImageTranslationFail,
            ImageTranslationStatistic.Action.TranslationSuccess => EventID.WindowsTranslationImageTranslationSuccess,
            ImageTranslationStatistic.Action.ShowImageInBrowser => EventID.WindowsTranslationImageShowImageInBrowser,
            ImageTranslationStatistic.Action.PageShown => EventID.WindowsTranslationImagePageShown,
            _ => EventID.EventIdUnknown,
        };

        // Error is set even for click, success and page-shown events, so any event without a
        // listed error case reads as TranslationErrorUnknown. Copy maps to CopyFunction, and
        // anything other than Drag or Copy maps to Unspecified.
        statisticToSend.ImageTranslationData = new ImageTranslationData
        {
            Error = statisticToMap.Error switch
            {
                ImageTranslationStatistic.ErrorCase.DetectedTextTooLong => ImageTranslationError.TranslationErrorDetectedTextTooLong,
                ImageTranslationStatistic.ErrorCase.FilesizeTooLarge => ImageTranslationError.TranslationErrorFilesizeTooLarge,
                _ => ImageTranslationError.TranslationErrorUnknown,
            },
            Trigger = statisticToMap.UserTrigger switch
            {
                ImageTranslationStatistic.Trigger.Drag => ImageTranslationTrigger.Drag,
                ImageTranslationStatistic.Trigger.Copy => ImageTranslationTrigger.CopyFunction,
                _ => ImageTranslationTrigger.Unspecified,
            },
        };

        // DetectedTextLength is reported under CharacterCount and cast to uint, so it is taken to
        // be non-negative.
        if (statisticToMap.DetectedTextLength != null)
        {
            statisticToSend.ImageTranslationData.CharacterCount = (uint)statisticToMap.DetectedTextLength;
        }

        // A null or empty extension leaves FileExtension unset.
        if (!string.IsNullOrEmpty(statisticToMap.FileExtension))
        {
            statisticToSend.ImageTranslationData.FileExtension = statisticToMap.FileExtension ?? string.Empty;
        }

        // File size is cast to uint and set only when known.
        if (statisticToMap.FileSizeBytes != null)
        {
            statisticToSend.ImageTranslationData.FileSizeBytes = (uint)statisticToMap.FileSizeBytes;
        }

        // Source and target languages are sent as two-letter codes, and each is sent only when
        // selected. An unselected source leaves SourceLanguage unset.
        if (statisticToMap.SelectedSourceLanguage != null)
        {
            statisticToSend.ImageTranslationData.SourceLanguage = statisticToMap.SelectedSourceLanguage.TwoLetterISOLanguageName;
        }

        if (statisticToMap.SelectedTargetLanguage != null)
        {
            statisticToSend.ImageTranslationData.TargetLanguage = statisticToMap.SelectedTargetLanguage.TwoLetterISOLanguageName;
        }
    }
}
