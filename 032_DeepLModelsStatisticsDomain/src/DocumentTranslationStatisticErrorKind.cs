/*
 * Error categories for failed document translations, numbered implicitly from 0 in declaration
 * order, so inserting a member shifts every later value.
 */
namespace DeepL.Models.Statistics.Domain;

public enum DocumentTranslationStatisticErrorKind
{
    /// <summary>
    /// NonexistingDocument is 0, so a default or unset value of this type reads as this member, not
    /// as Unspecified (22).
    /// </summary>
    NonexistingDocument,
    UnsupportedTargetLanguage,
    FileTooBigForUpload,
    FileHasZeroBytes,
    ExtensionNotAllowed,
    ExtensionNotSupported,
    FreeQuotaLimitReached,
    InvalidTermbase,
    UploadFailed,
    TranslationNotAllowed,
    UnsupportedDocumentVersion,
    LanguagesEqual,
    TooManyTranslationErrors,
    TranslationFailed,
    PdfEncrypted,
    TooManyCharacters,
    FailedToOpenDocument,
    UnsupportedEncodingDetected,
    TooLargeParagraph,
    DownloadSaveFailed,
    DownloadFailed,
    Timeout,
    Unspecified,
    FileSizeTooBig,
    FileSizeZero,
    TranslationLanguagesAreEqual,
    TranslationDocumentNotFound,
    TranslationLanguageIsNotSupported,
    FileTypeProOnly,
    TranslationExtensionNotSupported,
    TranslationUnspecified,
    FreeUserResourceExhausted,
    TranslationToManyErrorsInDocument,
    TranslationInternal,
    MoveFailed,
    GrpcPermissionDenied,
    DocumentExceedsMaximumSize,
    /// <summary>
    /// FileTooBig aliases FileSizeTooBig (23), not FileTooBigForUpload (2), so the two size errors
    /// stay distinct values.
    /// </summary>
    FileTooBig = FileSizeTooBig,
}
