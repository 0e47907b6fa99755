using System;
using System.Collections.Generic;
using DeepL.Models.DocumentTranslation;
using DeepL.PB.DocumentTranslation.V2;

namespace DeepL.Rpc.DocumentTranslation;

/// <summary>
/// Turns the service's translation error codes, optionally refined by a detailed error code string,
/// into the application's own error kinds.
/// </summary>
internal sealed class DocumentErrorKindMapper
{
    private readonly Dictionary<TranslationErrorCode, DocumentErrorKind> errorMappings = new()
    {
        { TranslationErrorCode.ErrorBackendTranslation, DocumentErrorKind.Translation },
        { TranslationErrorCode.ErrorDocumentTranslationQuotaExceeded, DocumentErrorKind.QuotaExceeded },
        { TranslationErrorCode.ErrorTooManyJobsInQueue, DocumentErrorKind.QueueFull },
        { TranslationErrorCode.ErrorUnsupportedSourceLanguage, DocumentErrorKind.UnsupportedSourceLanguage },
        { TranslationErrorCode.ErrorUnsupportedTargetLanguage, DocumentErrorKind.UnsupportedTargetLanguage },
        { TranslationErrorCode.ErrorUnsupportedFileType, DocumentErrorKind.UnsupportedFileType },
        { TranslationErrorCode.ErrorDocumentSizeLimitExceeded, DocumentErrorKind.FileTooBig },
        { TranslationErrorCode.ErrorBackendPersistence, DocumentErrorKind.Persistence },
        { TranslationErrorCode.ErrorGlossaryDictionaryNameTooLong, DocumentErrorKind.UnknownGlossaryName },
        { TranslationErrorCode.ErrorTechnicalTranslation, DocumentErrorKind.FailedToForwardRequest },
        { TranslationErrorCode.ErrorDocumentSplitAndTranslate, DocumentErrorKind.OutdatedDocumentSchedulerKey },
        { TranslationErrorCode.ErrorGlossaryUnknown, DocumentErrorKind.UnknownGlossaryId },
    };

    /// <summary>
    /// Pairs of code and detailed code that need a more specific kind than the code alone; Tuple
    /// compares by value, so a freshly built key finds its entry.
    /// </summary>
    private readonly Dictionary<Tuple<TranslationErrorCode, string?>, DocumentErrorKind> detailedErrorCodeMappings = new()
    {
        { new Tuple<TranslationErrorCode, string?>(TranslationErrorCode.ErrorInsufficientAuthorization, "800_free_user_limit_reached"), DocumentErrorKind.TrialQuotaExceeded },
    };

    public DocumentErrorKind Map(TranslationErrorCode value, string? detailedErrorCode)
    {
        // The detailed pair is tried first so that it wins over the plain code; any code in
        // neither table becomes Unknown rather than throwing.
        return detailedErrorCodeMappings.TryGetValue(new Tuple<TranslationErrorCode, string?>(value, detailedErrorCode), out var errorKind)
            ? errorKind
            : errorMappings.TryGetValue(value, out var kind) ? kind : DocumentErrorKind.Unknown;
    }
}
