/*
 * Maps a document's status to the progress state its list row shows. Only QueuedInBackend is
 * Pending; local queueing, upload, translation and download all count as Translating, and Removed
 * is reported as Failed. Unlisted statuses yield Unspecified, which DocumentViewModel treats as
 * Failed.
 */
using DeepL.Models.DocumentTranslation;

namespace DeepL.ViewModels.DocumentTranslation
{
    internal class DocumentTranslationProgressStateMapper : IDocumentTranslationProgressStateMapper
    {
        public DocumentTranslationProgressState Map(Document document)
        {
            return document.Status.Status switch
            {
                Status.QueuedInBackend => DocumentTranslationProgressState.Pending,
                Status.TranslatingInBackend => DocumentTranslationProgressState.Translating,
                Status.Queued => DocumentTranslationProgressState.Translating,
                Status.Uploading => DocumentTranslationProgressState.Translating,
                Status.Done => DocumentTranslationProgressState.Done,
                Status.Failed => DocumentTranslationProgressState.Failed,
                Status.Removed => DocumentTranslationProgressState.Failed,
                Status.Cancelled => DocumentTranslationProgressState.Cancelled,
                Status.Translating => DocumentTranslationProgressState.Translating,
                Status.Downloading => DocumentTranslationProgressState.Translating,
                _ => DocumentTranslationProgressState.Unspecified
            };
        }
    }
}
