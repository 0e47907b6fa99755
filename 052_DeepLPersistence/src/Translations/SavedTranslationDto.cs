namespace DeepL.Persistence.Translations;

/// <summary>
/// A saved translation as stored in LiteDB, keyed by its Guid.
/// </summary>
internal class SavedTranslationDto
{
    [LiteDB.BsonId]
    public Guid Id { get; set; }

    public string SourceLanguage { get; set; } = string.Empty;

    public string SourceText { get; set; } = string.Empty;

    public string TargetLanguage { get; set; } = string.Empty;

    public string TargetText { get; set; } = string.Empty;

    public string Payload { get; set; } = string.Empty;
}
