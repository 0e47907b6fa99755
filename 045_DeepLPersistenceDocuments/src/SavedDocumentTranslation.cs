using DeepL.Models.DocumentTranslation;
using DeepL.Models.DocumentTranslation.Formality;
using DeepL.Models.Localization;

namespace DeepL.Persistence.Documents;

internal record SavedDocumentTranslation
{
    public Guid Id { get; init; } = Guid.Empty;

    public string FileName { get; init; } = string.Empty;

    public string DetectedSourceLanguage { get; init; } = string.Empty;

    public string SourceLanguage { get; init; } = string.Empty;

    public string TargetLanguage { get; init; } = string.Empty;

    public DateTimeOffset Timestamp { get; init; } = DateTimeOffset.MinValue;

    public string TargetFilename { get; init; } = string.Empty;

    public DocTransFormality Formality { get; init; } = default;

    /// <summary>
    /// A record whose status is never set counts as done.
    /// </summary>
    public DocumentStatus Status { get; init; } = DocumentStatuses.Done();

    public string TermbaseId { get; init; } = string.Empty;

    /// <summary>
    /// A missing source language, detected language or termbase becomes an empty string. The target
    /// language is read with no null check, so the document must have one.
    /// </summary>
    internal static SavedDocumentTranslation FromDocument(Document document)
    {
        return new SavedDocumentTranslation
               {
                   Id = document.Id,
                   DetectedSourceLanguage = document.DetectedSourceLanguage?.Name ?? string.Empty,
                   Timestamp = document.Time,
                   FileName = document.FileName,
                   SourceLanguage = document.SourceLanguage?.Name ?? string.Empty,
                   TargetLanguage = document.TargetLanguage.Name,
                   TermbaseId = document.TermbaseId?.ToString() ?? string.Empty,
                   TargetFilename = document.TargetFileName,
                   Formality = document.Formality,
                   Status = document.Status
               };
    }

    /// <summary>
    /// A source or detected name that is empty or unknown resolves to null through
    /// TryResolveLanguageCode, but the target name goes through ResolveLanguageCode. An empty or
    /// malformed TermbaseId fails Guid.TryParse and gives no termbase.
    /// </summary>
    internal Document ToDocument(ICultures cultures)
    {
        return new Document(Id,
                            FileName,
                            cultures.TryResolveLanguageCode(SourceLanguage, out var sourceLanguage) ? sourceLanguage : null,
                            cultures.ResolveLanguageCode(TargetLanguage),
                            Timestamp,
                            TargetFilename,
                            Formality,
                            Guid.TryParse(TermbaseId, out var parsedGuid) ? parsedGuid : null)
               {
                   Status = Status,
                   DetectedSourceLanguage = cultures.TryResolveLanguageCode(DetectedSourceLanguage, out var detectedSourceLanguage) ? detectedSourceLanguage : null
               };
    }
}
