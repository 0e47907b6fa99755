/*
 * A LiteDB repository for saved document translations. It supplies the model-to-DTO mappings and
 * the key for the DatabaseRepository base. After the database opens, it checks for the older
 * saved-translations file and runs the migrator when that file exists. It deletes the file only
 * when the migrator reports that every entry moved.
 */
using DeepL.Models.App;
using DeepL.Models.DocumentTranslation;
using DeepL.Models.Localization;
using DeepL.Utilities.DI;

namespace DeepL.Persistence.Documents;

internal class SavedDocumentTranslationDatabaseRepository : DatabaseRepository<SavedDocumentTranslationDto, SavedDocumentTranslation>, IContainerInstance
{
    private readonly IAppSpecificPaths                            appSpecificPaths;
    /// <summary>
    /// A factory, so a migrator is created only when the older file is found at open time.
    /// </summary>
    private readonly Func<ISavedDocumentTranslationDatabaseMigrator> migratorFactory;
    private readonly ICultures                                     cultures;

    public SavedDocumentTranslationDatabaseRepository(IAppSpecificPaths appSpecificPaths,
                                                      Func<ISavedDocumentTranslationDatabaseMigrator> migratorFactory,
                                                      ICultures cultures)
        : base(appSpecificPaths.SavedDocumentTranslationsDatabaseFile)
    {
        this.appSpecificPaths = appSpecificPaths;
        this.migratorFactory = migratorFactory;
        this.cultures = cultures;
    }

    /// <summary>
    /// RemainingSeconds truncates toward zero, so 90.7 seconds is stored as 90.
    /// </summary>
    protected override SavedDocumentTranslationDto ToDto(SavedDocumentTranslation model)
    {
        // A status with no error is stored as the default error kind with empty message strings,
        // and a null character count is stored as 0.
        return new SavedDocumentTranslationDto
               {
                   Id = model.Id,
                   FileName = model.FileName,
                   DetectedSourceLanguage = model.DetectedSourceLanguage,
                   SourceLanguage = model.SourceLanguage,
                   TargetLanguage = model.TargetLanguage,
                   Timestamp = model.Timestamp,
                   TargetFilename = model.TargetFilename,
                   Formality = model.Formality,
                   TermbaseId = model.TermbaseId,
                   DocumentStatus = model.Status.Status,
                   RemainingSeconds = (int)model.Status.Remaining.TotalSeconds,
                   TranslatedCharacterCount = model.Status.TranslatedCharacterCount ?? 0,
                   DocumentErrorKind = model.Status.DocumentError?.Kind ?? default,
                   DocumentErrorMessage = model.Status.DocumentError?.Message ?? string.Empty,
                   DocumentErrorLocalizedMessage = model.Status.DocumentError?.LocalizedMessage ?? string.Empty,
                   DetailedErrorCode = model.Status.DocumentError?.DetailedErrorCode ?? string.Empty
               };
    }

    protected override SavedDocumentTranslation ToModel(SavedDocumentTranslationDto dto)
    {
        // A DocumentError object is always built, even from empty stored fields, so a loaded
        // status is never missing one. A stored count of 0 comes back as 0, not null. A status
        // saved with no error and a null count therefore returns with a default-kind error and a
        // count of 0.
        return new SavedDocumentTranslation
               {
                   Id = dto.Id,
                   FileName = dto.FileName,
                   DetectedSourceLanguage = dto.DetectedSourceLanguage,
                   SourceLanguage = dto.SourceLanguage,
                   TargetLanguage = dto.TargetLanguage,
                   Timestamp = dto.Timestamp,
                   TargetFilename = dto.TargetFilename,
                   Formality = dto.Formality,
                   Status = new DocumentStatus
                            {
                                Remaining = TimeSpan.FromSeconds(dto.RemainingSeconds),
                                Status = dto.DocumentStatus,
                                DocumentError = new DocumentError
                                                {
                                                    Kind = dto.DocumentErrorKind,
                                                    Message = dto.DocumentErrorMessage,
                                                    LocalizedMessage = dto.DocumentErrorLocalizedMessage,
                                                    DetailedErrorCode = dto.DetailedErrorCode
                                                },
                                DetectedSourceLanguage = cultures.TryResolveLanguageCode(dto.DetectedSourceLanguage, out var detectedSourceLanguage)
                                                             ? detectedSourceLanguage
                                                             : null,
                                TranslatedCharacterCount = dto.TranslatedCharacterCount
                            },
                   TermbaseId = dto.TermbaseId
               };
    }

    /// <summary>
    /// The document Guid is the LiteDB key, matching the BsonId on the DTO.
    /// </summary>
    protected override LiteDB.BsonValue GetId(SavedDocumentTranslationDto dto)
    {
        return dto.Id;
    }

    protected override void OnAfterOpenDatabase()
    {
        // If there is no older file, there is nothing to migrate.
        if (!File.Exists(appSpecificPaths.SavedDocumentTranslationsFile))
            return;

        // If Migrate returns false, some entries failed and the file is kept, so the next open
        // tries them again.
        if (migratorFactory.Invoke()
                           .Migrate())
            File.Delete(appSpecificPaths.SavedDocumentTranslationsFile);
    }
}
