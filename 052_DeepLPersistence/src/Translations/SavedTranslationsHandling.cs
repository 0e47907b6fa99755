using DeepL.Models.SavedTranslations;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;

namespace DeepL.Persistence.Translations;

/// <summary>
/// Keeps the saved translations in the database; they are read once, on first use.
/// </summary>
internal class SavedTranslationsHandling : ISavedTranslationsHandling, IContainerInstance
{
    private readonly IDatabaseRepository<SavedTranslation> savedTranslationsDatabaseRepository;
    private readonly ILogger logger;
    private readonly object savedTranslationsLock = new();
    private List<SavedTranslation>? savedTranslations;

    public SavedTranslationsHandling(IDatabaseRepository<SavedTranslation> savedTranslationsDatabaseRepository, ILogger logger)
    {
        this.savedTranslationsDatabaseRepository = savedTranslationsDatabaseRepository;
        this.logger = logger;
    }

    public IReadOnlyList<SavedTranslation> SavedTranslations
    {
        get
        {
            lock (savedTranslationsLock)
            {
                return Loaded().ToList();
            }
        }
    }

    /// <summary>
    /// Kept in memory only once it is stored, so the list and the database agree.
    /// </summary>
    public bool Save(SavedTranslation savedTranslation)
    {
        lock (savedTranslationsLock)
        {
            try
            {
                var loaded = Loaded();
                savedTranslationsDatabaseRepository.Insert(savedTranslation);
                loaded.Add(savedTranslation);
                return true;
            }
            catch (Exception exception)
            {
                logger.Error(exception, "Could not save the translation");
                return false;
            }
        }
    }

    /// <summary>
    /// A database that cannot be read gives an empty list, so the translator still works.
    /// </summary>
    private List<SavedTranslation> Loaded()
    {
        if (savedTranslations == null)
        {
            try
            {
                savedTranslationsDatabaseRepository.Open();
                savedTranslations = savedTranslationsDatabaseRepository.SelectAll().ToList();
            }
            catch (Exception exception)
            {
                logger.Error(exception, "Could not load the saved translations");
                savedTranslations = new List<SavedTranslation>();
            }
        }
        return savedTranslations;
    }
}
