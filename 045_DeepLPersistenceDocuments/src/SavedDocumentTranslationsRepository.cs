using DeepL.Models.App;
using DeepL.Models.OptionsHandling;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;

namespace DeepL.Persistence.Documents;

/// <summary>
/// Repository for storing saved document translations.
/// </summary>
internal class SavedDocumentTranslationsRepository : RepositoryBase<SavedDocumentTranslations>, IContainerInstance
{
    /// <summary>
    /// The default value of Entity is an empty SavedDocumentTranslations instance to ensure we never have a null reference in case of an error.
    /// </summary>
    public override SavedDocumentTranslations Entity { get; set; } = new();
    
    /// <summary>
    /// The factory is invoked once, here, with the saved-document-translations file path, so this
    /// repository always reads and writes that single file. Moving the file means changing
    /// IAppSpecificPaths rather than this class. Serialization and logging are delegated to the
    /// base repository.
    /// </summary>
    public SavedDocumentTranslationsRepository(IAppSpecificPaths appSpecificPaths, 
                                               Func<string, IStreamProvider>   streamProviderFactory, 
                                               ISerializer                     serializer, 
                                               ILogger                         logger)
        : base(streamProviderFactory.Invoke(appSpecificPaths.SavedDocumentTranslationsFile) , serializer, logger)
    {
    }
}
