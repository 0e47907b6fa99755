/*
 * Converts saved translations to flat DTOs and back, and gives the database repository base the
 * database file path from the app paths and the key of each record.
 */
using DeepL.Models.App;
using DeepL.Models.SavedTranslations;
using DeepL.Utilities.DI;

namespace DeepL.Persistence.Translations;

/// <summary>
/// Stores the saved translations in LiteDB as flat DTOs keyed by their Guid.
/// </summary>
internal class SavedTranslationDatabaseRepository : DatabaseRepository<SavedTranslationDto, SavedTranslation>, IContainerInstance
{
    public SavedTranslationDatabaseRepository(IAppSpecificPaths appSpecificPaths)
        : base(appSpecificPaths.SavedTranslationsDatabaseFile)
    {
    }

    protected override SavedTranslationDto ToDto(SavedTranslation model)
    {
        // Copies all six fields one to one; ToModel passes the same six back in constructor order,
        // so a translation read back matches the one stored.
        return new SavedTranslationDto
               {
                   Id = model.Id,
                   SourceLanguage = model.SourceLanguage,
                   SourceText = model.SourceText,
                   TargetLanguage = model.TargetLanguage,
                   TargetText = model.TargetText,
                   Payload = model.Payload
               };
    }

    protected override SavedTranslation ToModel(SavedTranslationDto dto)
    {
        return new SavedTranslation(dto.Id, dto.SourceLanguage, dto.SourceText, dto.TargetLanguage, dto.TargetText, dto.Payload);
    }

    protected override LiteDB.BsonValue GetId(SavedTranslationDto dto)
    {
        // The Guid converts implicitly to a BsonValue, the same Id the BsonId attribute marks as
        // the document key.
        return dto.Id;
    }
}
