/*
 * The flat shape LiteDB stores for one saved translation. The status and its error are split into
 * scalar fields, and languages and the termbase are kept as plain strings.
 */
using DeepL.Models.DocumentTranslation;
using DeepL.Models.DocumentTranslation.Formality;
using LiteDB;

namespace DeepL.Persistence.Documents;

internal record SavedDocumentTranslationDto
{
    /// <summary>
    /// The collection key. It is the only property with a setter; the others are init-only.
    /// </summary>
    [BsonId]
    public Guid Id { get; set; } = Guid.Empty;

    public string FileName { get; init; } = string.Empty;

    public string DetectedSourceLanguage { get; init; } = string.Empty;

    public string SourceLanguage { get; init; } = string.Empty;

    public string TargetLanguage { get; init; } = string.Empty;

    public DateTimeOffset Timestamp { get; init; } = DateTimeOffset.MinValue;

    public string TargetFilename { get; init; } = string.Empty;

    public DocTransFormality Formality { get; init; }

    public string TermbaseId { get; init; } = string.Empty;

    public Status DocumentStatus { get; init; } = Status.Done;

    /// <summary>
    /// Whole seconds only. The fraction is dropped when the value is written.
    /// </summary>
    public int RemainingSeconds { get; init; }

    /// <summary>
    /// A value of 0 also stands for "no count", because ToDto writes 0 when the count is null.
    /// </summary>
    public int TranslatedCharacterCount { get; init; }

    public DocumentErrorKind DocumentErrorKind { get; init; }

    public string DocumentErrorMessage { get; init; } = string.Empty;

    public string DocumentErrorLocalizedMessage { get; init; } = string.Empty;
    public string DetailedErrorCode { get; init; } = string.Empty;
}
