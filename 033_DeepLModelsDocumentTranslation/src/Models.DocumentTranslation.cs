/*
 * Defines the core document-translation types: factories that build a DocumentStatus for each
 * lifecycle step, the error and status enums, and two exceptions, one for client-level failures
 * and one wrapping RPC errors. DocumentTranslationExceptionMapper connects them. Each
 * stage-specific Map method first applies a shared translation for cancellation, already-mapped
 * exceptions and known RPC failures. Only when that yields nothing does it pick the stage's own
 * error kind, so every call returns a DocumentTranslationException.
 */
#nullable enable

namespace DeepL.Models.DocumentTranslation {
    /// <summary>
    /// Only some Status values have a factory here; Queued, Downloading, QueuedInBackend and
    /// TranslatingInBackend have none.
    /// </summary>
    public static class DocumentStatuses {
        /// <summary>
        /// Builds a Failed status with its error details; when no localized message is given, the
        /// plain errorMessage is reused as LocalizedMessage.
        /// </summary>
        public static DocumentStatus Failed(
            string errorMessage,
            string detailedErrorCode,
            DocumentErrorKind error = DocumentErrorKind.Unspecified,
            string? localizedErrorMessage = null)
            => new(Status.Failed) {
                DocumentError = new DocumentError {
                    Kind = error,
                    Message = errorMessage,
                    LocalizedMessage = localizedErrorMessage ?? errorMessage,
                    DetailedErrorCode = detailedErrorCode
                }
            };

        /// <summary>
        /// The character count is optional and stays null when the caller does not know it.
        /// </summary>
        public static DocumentStatus Done(int? translatedCharacterCount = null)
            => new(Status.Done) {
                TranslatedCharacterCount = translatedCharacterCount
            };

        public static DocumentStatus Waiting() => new(Status.Waiting);
        public static DocumentStatus Cancelled() => new(Status.Cancelled);
        public static DocumentStatus Removed() => new(Status.Removed);

        /// <summary>
        /// A missing estimate becomes TimeSpan.Zero rather than null, so Remaining holds a value
        /// for every Translating status built here.
        /// </summary>
        public static DocumentStatus Translating(TimeSpan? remaining = null)
            => new(Status.Translating) { Remaining = remaining ?? TimeSpan.Zero };

        public static DocumentStatus Analysing() => new(Status.Analysing);

        /// <summary>
        /// Records the language that the analysis step detected alongside the Analysed state.
        /// </summary>
        public static DocumentStatus Analysed(System.Globalization.CultureInfo detectedSourceLanguage)
            => new(Status.Analysed) { DetectedSourceLanguage = detectedSourceLanguage };

        public static DocumentStatus Pending() => new(Status.Pending);

        public static DocumentStatus Uploading() => new(Status.Uploading);
    }

    /// <summary>
    /// Holds an exception that occured while using the DocumentTranslation service.
    /// </summary>
    [Serializable]
    public class DocumentTranslationException : Exception {
        public DocumentErrorKind DocumentErrorKind { get; }

        /// <summary>
        /// Set only when the inner exception is a DocumentTranslationRpcException; otherwise it
        /// keeps its initial empty value.
        /// </summary>
        public string DetailedErrorCode { get; } = string.Empty;

        /// <summary>
        /// The kind is interpolated by name into the message, e.g. UploadFailed gives "Could not
        /// translate document: UploadFailed".
        /// </summary>
        public DocumentTranslationException(DocumentErrorKind errorKind) : base($"Could not translate document: {errorKind}") {
            DocumentErrorKind = errorKind;
        }

        public DocumentTranslationException(DocumentErrorKind errorKind, Exception inner) : base($"Could not translate document: {errorKind}", inner) {
            DocumentErrorKind = errorKind;

            // Copies the RPC exception's detailed code so it survives wrapping; the kind itself
            // still comes from the caller.
            if (inner is DocumentTranslationRpcException documentTranslationRpcException) {
                DetailedErrorCode = documentTranslationRpcException.DetailedErrorCode;
            }
        }
    }

    /// <summary>
    /// The last three names are aliases sharing the first three values, so SameAsSource equals
    /// SourceFolder and both store the same number.
    /// </summary>
    public enum DocTransSaveFolderStrategy {
        SourceFolder,
        AlwaysSaveInChosenFolder,
        AskAtEachTranslation,
        SameAsSource = SourceFolder,
        SelectedOnce = AlwaysSaveInChosenFolder,
        AlwaysAsk = AskAtEachTranslation
    }

    /// <summary>
    /// Client error reasons. These are not directly based on HTTP status codes.
    /// </summary>
    public enum DocumentErrorKind {
        /// <summary>
        /// Values are set explicitly; 14 is not assigned to any member.
        /// </summary>
        Unspecified = 0,
        NonexistingDocument = 1,
        UnsupportedTargetLanguage = 2,
        FileTooBigForUpload = 3,
        FileHasZeroBytes = 4,
        ExtensionNotAllowed = 5,
        ExtensionNotSupported = 6,
        FreeQuotaLimitReached = 7,
        UploadFailed = 8,
        InvalidTermbase = 9,
        LanguagesEqual = 10,
        TooManyTranslationErrors = 11,
        TranslationFailed = 12,
        DocumentSaveFailed = 13,
        DownloadFailed = 15,
        TermbaseNotFound = 16,
        Cancelled = 17,
        AnalysisFailed = 18,
        NoSourceLanguageDetected = 19,
        TermbaseCheckFailed = 20,
        StartTranslationFailed = 21,
        WaitForTranslationFailed = 22,
        TranslationNotAllowed = 23,
        PdfEncrypted = 24,
        TooManyCharacters = 25,
        FailedToOpenDocument = 26,
        UnsupportedEncodingDetected = 27,
        TooLargeParagraph = 28,
        TeamQuotaLimitReached = 29,
        TooManyNonDownloadedDocuments = 30,
        InflightLimitReached = 31,
        UnsupportedDocumentVersion = 32,
        Timeout = 33,
        Unknown = 34,
        DocumentNotFound = 35,
        LanguagesMustBeDifferent = 36,
        LanguageNotSupported = 37,
        TargetLanguageNotSupported = 38,
        TooManyErrorsInDocument = 39,
        InvalidGlossary = 40,
        GlossaryLanguageNotSupported = 41,
        PdfOnlyOneRequestPerDocumentPerLanguage = 42,
        LibreOfficeFailedToOpen = 43,
        LibreOfficeUnsupportedEncoding = 44,
        DeepLResourceExhausted = 45,
        QuotaExceeded = 46,
        FileTooBig = 47,
        FileSizeZero = 48,
        ProOnly = 49,
        PermissionDenied = 50,
        ExtensionNotSupportedInFileName = 51,
        UploadFailedFileMayNotExist = 52,
        ClientDownloadFailed = 53,
        TranslationFailFilesShareFailed = 54,
        TranslatedFileHasBeenMoved = 55,
        XLIFFError = 56,
        QueueLimitReached = 57,
        QueueLimitReachedNotDownloadedTranslations = 58
    }

    /// <summary>
    /// Values are explicit; default(Status) is Waiting.
    /// </summary>
    public enum Status {
        Waiting = 0,
        Translating = 1,
        Done = 2,
        Failed = 3,
        Cancelled = 4,
        Removed = 5,
        Analysing = 6,
        Analysed = 7,
        Pending = 8,
        Uploading = 9,
        Queued = 10,
        Downloading = 11,
        QueuedInBackend = 12,
        TranslatingInBackend = 13
    }

    /// <summary>
    /// Holds an exception that was raised by the DocumentTranslation service via gRPC.
    /// </summary>
    [Serializable]
    public class DocumentTranslationRpcException : Exception {
        public RpcExceptionStatusCode StatusCode { get; }

        public string DetailedErrorCode { get; }

        /// <summary>
        /// Leaves StatusCode at its default, Undefined, and DetailedErrorCode empty.
        /// </summary>
        public DocumentTranslationRpcException() {
            DetailedErrorCode = string.Empty;
        }

        /// <summary>
        /// Keeps both the RPC status and the detailed code, because the mapper below switches on
        /// both.
        /// </summary>
        public DocumentTranslationRpcException(RpcExceptionStatusCode statusCode, string detailedErrorCode, Exception innerException)
            : base("DocumentTranslationRpcException", innerException) {
            StatusCode = statusCode;
            DetailedErrorCode = detailedErrorCode;
        }

        public DocumentTranslationRpcException(RpcExceptionStatusCode statusCode)
            : base("DocumentTranslationRpcException") {
            StatusCode = statusCode;
            DetailedErrorCode = string.Empty;
        }
    }

    /// <summary>
    /// Undefined is 0, so an unset StatusCode reads as Undefined. PermissionDenied, InvalidArgument
    /// and ResourceExhausted get detailed mapping below. Cancelled is treated as cancellation, and
    /// OutOfRange matters only for uploads.
    /// </summary>
    public enum RpcExceptionStatusCode {
        Undefined = 0,
        Cancelled = 1,
        OutOfRange = 2,
        PermissionDenied = 3,
        ResourceExhausted = 4,
        InvalidArgument = 5
    }

    internal static class DocumentTranslationExceptionMapper {
        /// <summary>
        /// OutOfRange RPC errors, which the generic mapping does not claim, become
        /// FileTooBigForUpload, and any other unclaimed error becomes UploadFailed; both keep the
        /// original as the inner exception.
        /// </summary>
        public static DocumentTranslationException MapUploadException(Exception exception)
            => MapGenericExceptions(exception)
               ?? (exception is DocumentTranslationRpcException { StatusCode: RpcExceptionStatusCode.OutOfRange }
                      ? new DocumentTranslationException(DocumentErrorKind.FileTooBigForUpload, exception)
                      : new DocumentTranslationException(DocumentErrorKind.UploadFailed, exception));
        /// <summary>
        /// Unclaimed errors become AnalysisFailed without an inner exception, so DetailedErrorCode
        /// stays at its default. The next three mappers follow the same pattern with their own
        /// kinds.
        /// </summary>
        public static DocumentTranslationException MapAnalysisException(Exception exception)
            => MapGenericExceptions(exception)
               ?? new DocumentTranslationException(DocumentErrorKind.AnalysisFailed);
        public static DocumentTranslationException MapTermbaseException(Exception exception)
            => MapGenericExceptions(exception)
               ?? new DocumentTranslationException(DocumentErrorKind.TermbaseCheckFailed);
        public static DocumentTranslationException MapStartTranslationException(Exception exception)
            => MapGenericExceptions(exception)
               ?? new DocumentTranslationException(DocumentErrorKind.StartTranslationFailed);
        public static DocumentTranslationException MapWaitingException(Exception exception)
            => MapGenericExceptions(exception)
               ?? new DocumentTranslationException(DocumentErrorKind.WaitForTranslationFailed);
        /// <summary>
        /// DirectoryNotFoundException and UnauthorizedAccessException map to DocumentSaveFailed;
        /// other unclaimed errors map to DownloadFailed, and both keep the original as the inner
        /// exception.
        /// </summary>
        public static DocumentTranslationException MapDownloadException(Exception exception)
            => MapGenericExceptions(exception)
               ?? (exception is DirectoryNotFoundException or UnauthorizedAccessException
                      ? new DocumentTranslationException(DocumentErrorKind.DocumentSaveFailed, exception)
                      : new DocumentTranslationException(DocumentErrorKind.DownloadFailed, exception));
        /// <summary>
        /// Returns null when the exception needs stage-specific handling. Case order matters:
        /// OperationCanceledException (including TaskCanceledException) and RPC Cancelled must be
        /// tested before the general RPC case. An existing DocumentTranslationException is returned
        /// as is, so mapping it twice does not wrap it again.
        /// </summary>
        private static DocumentTranslationException? MapGenericExceptions(Exception exception) {
            switch (exception) {
                case OperationCanceledException:
                case DocumentTranslationRpcException { StatusCode: RpcExceptionStatusCode.Cancelled }:
                    return new DocumentTranslationException(DocumentErrorKind.Cancelled, exception);
                case DocumentTranslationException dtEx:
                    return dtEx;
                // Only RPC errors with a known generic kind are claimed; e.g. InvalidArgument with
                // any code except "310_invalid_or_missing_file_extension" yields null and falls
                // through to the stage's fallback.
                case DocumentTranslationRpcException dtRpcEx: {
                    DocumentErrorKind? genericErrorKind = MapGenericErrorKind(dtRpcEx);
                    return genericErrorKind == null ? null : new DocumentTranslationException(genericErrorKind.Value, dtRpcEx);
                }
                default:
                    return null;
            }
        }
        /// <summary>
        /// Turns an RPC status plus detailed code into a kind, or null when none applies;
        /// Undefined, Cancelled and OutOfRange statuses always return null here.
        /// </summary>
        private static DocumentErrorKind? MapGenericErrorKind(DocumentTranslationRpcException? documentTranslationRpcException) {
            if (documentTranslationRpcException != null) {
                switch (documentTranslationRpcException.StatusCode) {
                    // Any PermissionDenied code other than the two listed is treated as
                    // ExtensionNotAllowed.
                    case RpcExceptionStatusCode.PermissionDenied:
                        switch (documentTranslationRpcException.DetailedErrorCode) {
                            case "700_no_permission_to_translate_documents":
                            case "799_no_permission":
                                return DocumentErrorKind.TranslationNotAllowed;
                            default:
                                return DocumentErrorKind.ExtensionNotAllowed;
                        }
                    case RpcExceptionStatusCode.InvalidArgument:
                        switch (documentTranslationRpcException.DetailedErrorCode) {
                            case "310_invalid_or_missing_file_extension":
                                return DocumentErrorKind.ExtensionNotSupported;
                        }
                        // Unlisted InvalidArgument codes break out to the final null.
                        break;
                    case RpcExceptionStatusCode.ResourceExhausted:
                        switch (documentTranslationRpcException.DetailedErrorCode) {
                            case "811_document_inflight_limit_reached":
                                return DocumentErrorKind.InflightLimitReached;
                            case "812_too_many_non_downloaded_documents":
                                return DocumentErrorKind.TooManyNonDownloadedDocuments;
                            case "803_team_document_limit_reached":
                                return DocumentErrorKind.TeamQuotaLimitReached;
                            // Unlisted ResourceExhausted codes default to the free quota kind.
                            default:
                                return DocumentErrorKind.FreeQuotaLimitReached;
                        }
                }
            }
            return null;
        }
    }
}
