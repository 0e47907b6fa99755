/*
 * Converts the service's TranslationStatus message, which carries one of several status cases,
 * into the client's DocumentStatus by switching on the case that is set. Failed statuses go
 * through DocumentErrorKindMapper to pick an error kind, and detected languages go through
 * LanguageMapper.
 */
using System;
using DeepL.Models.DocumentTranslation;
using DeepL.PB.DocumentTranslation.V2;
using static DeepL.PB.DocumentTranslation.V2.TranslationStatus;

namespace DeepL.Rpc.DocumentTranslation;

internal sealed class DocumentStatusMapper
{
    private readonly DocumentErrorKindMapper errorKindMapper = new();

    public DocumentStatus Map(TranslationStatus translationStatus)
    {
        switch (translationStatus.StatusCase)
        {
            case StatusOneofCase.UnfinishedAnalysisStatus:
                // Any unfinished analysis code other than Analyzing is reported as Waiting.
                return translationStatus.UnfinishedAnalysisStatus.StatusCode == UnfinishedAnalysisStatusCode.Analyzing
                    ? DocumentStatuses.Analysing()
                    : DocumentStatuses.Waiting();
            case StatusOneofCase.SuccessfulAnalysisStatus:
                return DocumentStatuses.Analysed(LanguageMapper.Map(translationStatus.SuccessfulAnalysisStatus.DetectedLanguage));
            case StatusOneofCase.UnfinishedTranslationStatus:
                var unfinishedTranslationStatus = translationStatus.UnfinishedTranslationStatus;

                TimeSpan? estimatedTime;
                // A non-positive estimate means no estimate: 0 seconds gives null, while 90 gives
                // a TimeSpan of 1 minute 30 seconds.
                if (unfinishedTranslationStatus.EstimatedRemainingDurationSeconds <= 0)
                {
                    estimatedTime = null;
                }
                else
                {
                    estimatedTime = TimeSpan.FromSeconds(unfinishedTranslationStatus.EstimatedRemainingDurationSeconds);
                }

                return unfinishedTranslationStatus.StatusCode == UnfinishedTranslationStatusCode.Translating
                    ? DocumentStatuses.Translating(estimatedTime)
                    : DocumentStatuses.Waiting();
            case StatusOneofCase.SuccessfulTranslationStatus:
                return DocumentStatuses.Done((int)translationStatus.SuccessfulTranslationStatus.BillableCharacters);
            case StatusOneofCase.FailedTranslationStatus:
                var failedTranslationStatus = translationStatus.FailedTranslationStatus;
                // The detailed code is used to choose the error kind and is also kept on the
                // Failed status, next to both the plain and the localized message.
                var errorKind = errorKindMapper.Map(failedTranslationStatus.ErrorCode, failedTranslationStatus.DetailedErrorCode);
                return DocumentStatuses.Failed(failedTranslationStatus.ErrorMessage,
                    failedTranslationStatus.DetailedErrorCode,
                    errorKind,
                    failedTranslationStatus.LocalizedErrorMessage);
            // A status with no case set, or with a case this switch does not know, is treated as
            // Waiting rather than as an error.
            default:
                return DocumentStatuses.Waiting();
        }
    }
}
