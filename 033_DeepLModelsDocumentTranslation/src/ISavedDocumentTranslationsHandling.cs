#nullable enable

namespace DeepL.Models.DocumentTranslation {
    /// <summary>
    /// Loads the documents saved at the last exit and saves the current ones.
    /// </summary>
    public interface ISavedDocumentTranslationsHandling {
        Task<List<Document>> LoadSavedDocumentsAsync();

        Task SaveDocumentsAsync(List<Document> documents);
    }
}
