/*
 * Moves saved translations from a file-backed repository into the database repository. It loads
 * the source, opens the target and inserts each entry. Each entry that was inserted is removed
 * from the source, and the source is saved back. It reports success only when no entries are left
 * behind.
 */
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;

namespace DeepL.Persistence.Documents;

internal class SavedDocumentTranslationDatabaseMigrator : ISavedDocumentTranslationDatabaseMigrator, IContainerInstance
{
    private readonly ILogger                                            logger;
    private readonly IRepository<SavedDocumentTranslations>              source;
    private readonly IDatabaseRepository<SavedDocumentTranslation>      target;

    public SavedDocumentTranslationDatabaseMigrator(IRepository<SavedDocumentTranslations> source,
                                                    IDatabaseRepository<SavedDocumentTranslation> target,
                                                    ILogger logger)
    {
        this.source = source;
        this.target = target;
        this.logger = logger;
    }

    public bool Migrate()
    {
        source.Load();
        target.Open();

        // ToArray takes a copy, so removing entries from Translations inside the loop does not
        // disturb the enumeration.
        foreach (var originalEntry in source.Entity.Translations.ToArray())
        {
            // An entry with an empty Id gets a new Guid, because the Id becomes the database key.
            // The removal below still uses the original instance, so the copy never replaces it in
            // the source.
            var entry = originalEntry.Id.Equals(Guid.Empty) ? originalEntry with { Id = Guid.NewGuid() } : originalEntry;

            if (TrySaveOldEntryInDatabase(entry))
                source.Entity.Translations.Remove(originalEntry);
        }

        // The source is saved even after a partial failure. The file then holds only the entries
        // that failed, and a later run retries just those.
        source.Save();

        return !source.Entity.Translations.Any();
    }

    private bool TrySaveOldEntryInDatabase(SavedDocumentTranslation entryToSave)
    {
        try
        {
            target.Insert(entryToSave);
            return true;
        }
        catch (Exception exception)
        {
            logger.Error("Could not migrate saved document translation to database: {Exception}", exception);
            return false;
        }
    }
}
