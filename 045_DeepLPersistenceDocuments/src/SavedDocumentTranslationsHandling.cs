/*
 * Loads and saves the list of document translations through the database repository, running each
 * operation on a thread-pool task. Loading opens the repository and converts each stored row into
 * a Document, logging and skipping rows that fail. Saving clears the store and then inserts the
 * queued, translating and done documents one by one.
 */
using DeepL.Models.DocumentTranslation;
using DeepL.Models.DocumentTranslation.Formality;
using DeepL.Models.Localization;
using DeepL.Models.OptionsHandling;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;

namespace DeepL.Persistence.Documents;

internal class SavedDocumentTranslationsHandling : ISavedDocumentTranslationsHandling, IContainerInstance
{
    private readonly IDatabaseRepository<SavedDocumentTranslation> savedDocumentTranslationsDatabaseRepository;
    private readonly ILogger       logger;
    private readonly ICultures     cultures;

    public SavedDocumentTranslationsHandling(IDatabaseRepository<SavedDocumentTranslation> savedDocumentTranslationsDatabaseRepository,
                                             ICultures cultures,
                                             ILogger logger)
    {
        this.savedDocumentTranslationsDatabaseRepository = savedDocumentTranslationsDatabaseRepository;
        this.logger = logger;
        this.cultures = cultures;
    }

    public Task<List<Document>> LoadSavedDocumentsAsync()
    {
        return Task.Run(LoadSavedDocuments);
    }

    private List<Document> LoadSavedDocuments()
    {
        // The repository is opened before SelectAll on every load.
        savedDocumentTranslationsDatabaseRepository.Open();
        var documents = new List<Document>();

        foreach (var savedDocumentTranslation in savedDocumentTranslationsDatabaseRepository.SelectAll())
            try
            {
                documents.Add(savedDocumentTranslation.ToDocument(cultures));
            }
            catch (Exception exception)
            {
                logger.Error("Could not load saved document translation", exception);
            }

        return documents;
    }

    public Task SaveDocumentsAsync(List<Document> documents)
    {
        return Task.Run(() => SaveDocuments(documents));
    }

    private void SaveDocuments(IEnumerable<Document> documents)
    {
        // The whole store is cleared first, so afterwards it holds only the documents passed in.
        // An insert that fails below leaves that document unsaved until the next save.
        savedDocumentTranslationsDatabaseRepository.DeleteAll();

        // Only queued, translating and done documents are written; a document with any other
        // status is dropped from the store.
        foreach (var item in documents.Where(document => document.Status.Status is Status.Queued or Status.Translating or Status.Done)
                                      .Select(SavedDocumentTranslation.FromDocument))
            try
            {
                savedDocumentTranslationsDatabaseRepository.Insert(item);
            }
            catch (Exception exception)
            {
                logger.Error("Could not save saved document translation", exception);
            }
    }
}
