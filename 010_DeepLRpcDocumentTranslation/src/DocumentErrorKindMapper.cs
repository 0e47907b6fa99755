/*
 * Converts a failed translation's wire error code, together with an optional detailed error code
 * string, into the client-side DocumentErrorKind. The exact pair of code and detailed code is
 * looked up first, then the code alone, and anything still unmatched becomes Unknown.
 */
using System;
using System.Collections.Generic;
using DeepL.Models.DocumentTranslation;
using DeepL.PB.DocumentTranslation.V2;

namespace DeepL.Rpc.DocumentTranslation;

internal sealed class DocumentErrorKindMapper
{
    private readonly Dictionary<TranslationErrorCode, DocumentErrorKind> errorMappings = new()
    {
        { TranslationErrorCode.InternalError, DocumentErrorKind.TranslationFailFilesShareFailed },
        { TranslationErrorCode.DocumentNotFound, DocumentErrorKind.DocumentNotFound },
        { TranslationErrorCode.LanguagesEqual, DocumentErrorKind.LanguagesMustBeDifferent },
        { TranslationErrorCode.LanguageNotSupported, DocumentErrorKind.LanguageNotSupported },
        { TranslationErrorCode.TooManyErrors, DocumentErrorKind.TooManyErrorsInDocument },
        { TranslationErrorCode.GlossaryNotFound, DocumentErrorKind.InvalidGlossary },
        { TranslationErrorCode.RequestAndGlossaryLanguagePairMismatch, DocumentErrorKind.GlossaryLanguageNotSupported },
        { TranslationErrorCode.PdfEncrypted, DocumentErrorKind.PdfOnlyOneRequestPerDocumentPerLanguage },
        { TranslationErrorCode.TooManyCharacters, DocumentErrorKind.TooManyCharacters },
        { TranslationErrorCode.TooLargeParagraph, DocumentErrorKind.TooLargeParagraph },
        { TranslationErrorCode.ResourceExhausted, DocumentErrorKind.DeepLResourceExhausted },
        { TranslationErrorCode.UnsupportedEncodingDetected, DocumentErrorKind.LibreOfficeUnsupportedEncoding },
        { TranslationErrorCode.FailedToOpenDocument, DocumentErrorKind.LibreOfficeFailedToOpen },
        { TranslationErrorCode.UnsupportedDocumentVersion, DocumentErrorKind.UnsupportedDocumentVersion },
        { TranslationErrorCode.DeadlineExceeded, DocumentErrorKind.Timeout },
    };

    /// <summary>
    /// These pair-keyed overrides are consulted before errorMappings; Tuple compares its items by
    /// value, so a freshly built key finds an entry with the same code and string.
    /// </summary>
    private readonly Dictionary<Tuple<TranslationErrorCode, string?>, DocumentErrorKind> detailedErrorCodeMappings = new()
    {
        { new Tuple<TranslationErrorCode, string?>(TranslationErrorCode.ConstraintError, "800_free_user_limit_reached"), DocumentErrorKind.QuotaExceeded },
    };

    public DocumentErrorKind Map(TranslationErrorCode value, string? detailedErrorCode)
    {
        // For example, ConstraintError with "800_free_user_limit_reached" hits the pair table and
        // gives QuotaExceeded, while ConstraintError with any other detail or null misses both
        // tables (it is absent from errorMappings) and gives Unknown.
        return detailedErrorCodeMappings.TryGetValue(new Tuple<TranslationErrorCode, string?>(value, detailedErrorCode), out var errorKind)
            ? errorKind
            : errorMappings.TryGetValue(value, out var kind) ? kind : DocumentErrorKind.Unknown;
    }
}
