/*
 * Declares the protobuf enums that the V2 document translation messages use to give the reason a
 * translation failed and the stage an unfinished analysis or translation has reached. Each
 * member's integer is its wire value and its OriginalName is the name written in JSON, so numbers
 * must stay fixed once data has been exchanged. In every enum here 0 is Unspecified, the proto3
 * default read back when the field was never set.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace DeepL.PB.DocumentTranslation.V2 {

  #region Enums
  /// <summary>
  /// Error code indicating the reason why a translation has failed
  /// </summary>
  public enum TranslationErrorCode {
    /// <summary>
    /// Because proto3 does not write a zero enum value, reading Unspecified means no reason was
    /// set, not any particular failure.
    /// </summary>
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_UNSPECIFIED")] Unspecified = 0,
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_INTERNAL_ERROR")] InternalError = 1,
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_DOCUMENT_NOT_FOUND")] DocumentNotFound = 2,
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_LANGUAGES_EQUAL")] LanguagesEqual = 3,
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_LANGUAGE_NOT_SUPPORTED")] LanguageNotSupported = 4,
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_TOO_MANY_ERRORS")] TooManyErrors = 5,
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_GLOSSARY_NOT_FOUND")] GlossaryNotFound = 6,
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_CONVERSION_FROM_PDF_FAILED")] ConversionFromPdfFailed = 7,
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_CONVERSION_TO_PDF_FAILED")] ConversionToPdfFailed = 8,
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_REQUEST_AND_GLOSSARY_LANGUAGE_PAIR_MISMATCH")] RequestAndGlossaryLanguagePairMismatch = 9,
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_PDF_ENCRYPTED")] PdfEncrypted = 10,
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_CONSTRAINT_ERROR")] ConstraintError = 11,
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_INTERNAL_CONSTRAINT_ERROR")] InternalConstraintError = 12,
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_TOO_MANY_CHARACTERS")] TooManyCharacters = 13,
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_TOO_LARGE_PARAGRAPH")] TooLargeParagraph = 14,
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_RESOURCE_EXHAUSTED")] ResourceExhausted = 15,
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_UNSUPPORTED_ENCODING_DETECTED")] UnsupportedEncodingDetected = 16,
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_FAILED_TO_OPEN_DOCUMENT")] FailedToOpenDocument = 17,
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_PDF_EXCEEDS_MAXIMUM_AMOUNT_OF_PAGES")] PdfExceedsMaximumAmountOfPages = 18,
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_SERVICE_TEMPORARILY_UNAVAILABLE")] ServiceTemporarilyUnavailable = 19,
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_DEADLINE_EXCEEDED")] DeadlineExceeded = 20,
    [pbr::OriginalName("TRANSLATION_ERROR_CODE_UNSUPPORTED_DOCUMENT_VERSION")] UnsupportedDocumentVersion = 21,
  }

  /// <summary>
  /// Analysis and translation progress are two separate enum types even though their numbers line
  /// up (Queued is 1 in both), so a value of one cannot be compared with or assigned to the other
  /// without a cast through int.
  /// </summary>
  public enum UnfinishedAnalysisStatusCode {
    [pbr::OriginalName("UNFINISHED_ANALYSIS_STATUS_CODE_UNSPECIFIED")] Unspecified = 0,
    [pbr::OriginalName("UNFINISHED_ANALYSIS_STATUS_CODE_QUEUED")] Queued = 1,
    [pbr::OriginalName("UNFINISHED_ANALYSIS_STATUS_CODE_ANALYZING")] Analyzing = 2,
  }

  /// <summary>
  /// Only the queued and translating stages have members here; there is no member for a finished
  /// translation.
  /// </summary>
  public enum UnfinishedTranslationStatusCode {
    [pbr::OriginalName("UNFINISHED_TRANSLATION_STATUS_CODE_UNSPECIFIED")] Unspecified = 0,
    [pbr::OriginalName("UNFINISHED_TRANSLATION_STATUS_CODE_QUEUED")] Queued = 1,
    [pbr::OriginalName("UNFINISHED_TRANSLATION_STATUS_CODE_TRANSLATING")] Translating = 2,
  }

  #endregion

}

#endregion Designer generated code
