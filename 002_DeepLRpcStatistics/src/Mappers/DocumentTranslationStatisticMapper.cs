/*
 * Converts a document translation statistic into a Windows analytics message. Apply first picks
 * the event ID from the statistic's kind, then builds the document translation payload from its
 * data. The payload copies only the values that are present and turns the error kind into a fixed
 * camelCase string. Formality is delegated to a separate formality mapper. A kind with no matching
 * event ID raises an exception instead of falling back to a default.
 */
using System;
using DeepL.Pb.Analytics.Windows;
using DeepL.Models.Statistics.Domain;
using DeepL.Utilities.Extensions;

namespace DeepL.Rpc.Statistics.Mappers;

internal class DocumentTranslationStatisticMapper
    : IStatisticMapper<DocumentTranslationStatistic>
{
    public void Apply(
        DocumentTranslationStatistic statisticToMap,
        WindowsStatistic statisticToSend)
    {
        // The kind is mapped before anything is assigned, so an unlisted kind throws before either
        // field of statisticToSend is written, and the message stays unchanged.
        statisticToSend.EventId = MapDocTransKind(statisticToMap.Kind);
        statisticToSend.DocumentTranslationData = MapDocTransData(statisticToMap.Data);
    }

    /// <summary>
    /// Builds a new payload on each call. Fields whose source value is null or absent are skipped
    /// and keep the new message's default.
    /// </summary>
    internal static DocumentTranslationData MapDocTransData(DocumentTranslationStatisticData data)
    {
        var result = new DocumentTranslationData();
    
        // FileType is assigned only inside the ApplyNonEmpty callback, so whether it is written
        // depends on that helper.
        data.FileType.ApplyNonEmpty(x => result.FileType = x);

        if (data.TargetLanguage is not null)
        {
            result.TargetLanguage = data.TargetLanguage.Name;
        }

        // Each nullable number below is cast to uint only when it holds a value; a missing size,
        // character count or elapsed time is skipped rather than converted.
        if (data.FileSizeBytes.HasValue)
        {
            result.FileSizeBytes = (uint)data.FileSizeBytes;
        }

        if (data.TranslatedCharacterCount.HasValue)
        {
            result.TranslatedCharacterCount = (uint)data.TranslatedCharacterCount;
        }

        if (data.ElapsedTranslationTimeMillis.HasValue)
        {
            result.ElapsedTranslationTimeMs = (uint)data.ElapsedTranslationTimeMillis;
        }
    
        if (data.GlossaryChoice.HasValue)
        {
            // This runs only when a choice exists, so the Unspecified arm catches values outside
            // the three named choices, not a missing choice. For example, NoGlossariesExisted
            // becomes NoAvailableGlossaries.
            result.TranslatorGlossaryMode = data.GlossaryChoice switch
            {
                DocumentTranslationGlossaryChoice.GlossaryApplied
                    => TranslatorGlossaryMode.ApplyName,
                DocumentTranslationGlossaryChoice.NoGlossaryApplied
                    => TranslatorGlossaryMode.Off,
                DocumentTranslationGlossaryChoice.NoGlossariesExisted
                    => TranslatorGlossaryMode.NoAvailableGlossaries,
                _ => TranslatorGlossaryMode.Unspecified,
            };
        }
    
        // Unlike the fields above, formality is always assigned; what happens with a missing
        // formality is left to DocTransStatisticFormalityMapper.Map.
        result.TranslatorFormalityMode = DocTransStatisticFormalityMapper.Map(data.Formality);

        // Null, empty or whitespace-only codes are dropped, so only a code with visible characters
        // is sent.
        if (!string.IsNullOrWhiteSpace(data.DetailedErrorCode))
        {
            result.DetailedErrorCode = data.DetailedErrorCode;
        }

        // Error is always written: an empty string when there is no error kind, otherwise its text
        // name.
        result.Error = MapErrorKind(data.Error);
        return result;
    }

    /// <summary>
    /// Each listed kind maps to exactly one event ID. The limit kinds go to free-limit IDs; for
    /// example, TranslationCharactersLimitReached becomes
    /// WinDocumentTranslationFreeCharLimitReached.
    /// </summary>
    private static EventID MapDocTransKind(DocumentTranslationStatisticKind kind)
    {
        // Any kind missing from this list throws ArgumentOutOfRangeException naming kind. A new
        // kind therefore needs an arm here, or Apply will fail for it.
        return kind switch
        {
            DocumentTranslationStatisticKind.TranslationFaulted
                => EventID.WinDocumentTranslationFaulted,
            DocumentTranslationStatisticKind.TranslationFailed
                => EventID.WinDocumentTranslationFailed,
            DocumentTranslationStatisticKind.TranslationSuccess
                => EventID.WinDocumentTranslationSucceeded,
            DocumentTranslationStatisticKind.TranslationLimitReached
                => EventID.WinDocumentTranslationFreeLimitReached,
            DocumentTranslationStatisticKind.UpgradeClicked
                => EventID.WinDocumentTranslationFreeLimitReachedUpgradeClick,
            DocumentTranslationStatisticKind.UpgradeOfferClicked
                => EventID.WinDocumentTranslationFreeLimitReachedUpgradeOfferClick,
            DocumentTranslationStatisticKind.GiveFeedbackClicked
                => EventID.WinDocumentTranslationGiveFeedbackClicked,
            DocumentTranslationStatisticKind.MissingTargetLanguage
                => EventID.WinDocumentTranslationMissingTargetLanguage,
            DocumentTranslationStatisticKind.TranslationCharactersLimitReached
                => EventID.WinDocumentTranslationFreeCharLimitReached,
            DocumentTranslationStatisticKind.InvalidInputFile
                => EventID.WinDocumentTranslationInvalidInputFile,
            DocumentTranslationStatisticKind.TranslationCancelled
                => EventID.WinDocumentTranslationCancelled,
            DocumentTranslationStatisticKind.TranslationRequested
                => EventID.WinDocumentTranslationRequested,
            DocumentTranslationStatisticKind.TranslationRetried
                => EventID.WinDocumentTranslationRetried,
            DocumentTranslationStatisticKind.DocumentRemoved
                => EventID.WinDocumentTranslationDocumentRemoved,
            DocumentTranslationStatisticKind.TranslatedDocumentOpened
                => EventID.WinDocumentTranslationTranslatedDocumentOpened,
            DocumentTranslationStatisticKind.FileDropped
                => EventID.WinDocumentTranslationFileDropped,
            DocumentTranslationStatisticKind.ButtonOpenFile
                => EventID.WinDocumentTranslationButtonOpenFile,
            _ => throw new ArgumentOutOfRangeException(nameof(kind)),
        };
    }

    /// <summary>
    /// Returns the text form of the error kind that is sent in the payload: empty for null, a
    /// camelCase name for each listed kind, and translationUnknown for anything else.
    /// </summary>
    private static string MapErrorKind(
        DocumentTranslationStatisticErrorKind? dataError)
    {
        // Null is handled before the switch, so an absent error is sent as an empty string instead
        // of falling through to translationUnknown.
        if (dataError is null)
        {
            return string.Empty;
        }
    
        // For example, FileSizeZero yields fileSizeZero and Timeout yields timeout. An enum value
        // with no arm here is reported as translationUnknown instead of throwing.
        return dataError switch
        {
            DocumentTranslationStatisticErrorKind.FileSizeTooBig
                => "fileSizeTooBig",
            DocumentTranslationStatisticErrorKind.FileSizeZero
                => "fileSizeZero",
            DocumentTranslationStatisticErrorKind.TranslationLanguagesAreEqual
                => "translationLanguagesAreEqual",
            DocumentTranslationStatisticErrorKind.TranslationDocumentNotFound
                => "translationDocumentNotFound",
            DocumentTranslationStatisticErrorKind.TranslationLanguageIsNotSupported
                => "translationLanguageIsNotSupported",
            DocumentTranslationStatisticErrorKind.FileTypeProOnly
                => "fileTypeProOnly",
            DocumentTranslationStatisticErrorKind.TranslationExtensionNotSupported
                => "translationExtensionNotSupported",
            DocumentTranslationStatisticErrorKind.TranslationUnspecified
                => "translationUnspecified",
            DocumentTranslationStatisticErrorKind.FreeUserResourceExhausted
                => "freeUserResourceExhausted",
            DocumentTranslationStatisticErrorKind.UploadFailed
                => "uploadFailed",
            DocumentTranslationStatisticErrorKind.TranslationToManyErrorsInDocument
                => "translationToManyErrorsInDocument",
            DocumentTranslationStatisticErrorKind.TranslationInternal
                => "translationInternal",
            DocumentTranslationStatisticErrorKind.DownloadFailed
                => "downloadFailed",
            DocumentTranslationStatisticErrorKind.MoveFailed
                => "moveFailed",
            DocumentTranslationStatisticErrorKind.GrpcPermissionDenied
                => "grpcPermissionDenied",
            DocumentTranslationStatisticErrorKind.TooLargeParagraph
                => "tooLargeParagraph",
            DocumentTranslationStatisticErrorKind.UnsupportedDocumentVersion
                => "unsupportedDocumentVersion",
            DocumentTranslationStatisticErrorKind.PdfEncrypted
                => "pdfEncrypted",
            DocumentTranslationStatisticErrorKind.TooManyCharacters
                => "tooManyCharacters",
            DocumentTranslationStatisticErrorKind.FailedToOpenDocument
                => "failedToOpenDocument",
            DocumentTranslationStatisticErrorKind.UnsupportedEncodingDetected
                => "unsupportedEncodingDetected",
            DocumentTranslationStatisticErrorKind.InvalidTermbase
                => "invalidTermbase",
            DocumentTranslationStatisticErrorKind.Timeout
                => "timeout" ,
            _ => "translationUnknown",
        };
    }
}
