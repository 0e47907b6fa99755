/*
 * Declares a contract with one parameterless Migrate method that returns a boolean.
 */
namespace DeepL.Persistence.Documents;

internal interface ISavedDocumentTranslationDatabaseMigrator
{
    #region Methods

    #region Public methods

    bool Migrate();

    #endregion

    #endregion
}
