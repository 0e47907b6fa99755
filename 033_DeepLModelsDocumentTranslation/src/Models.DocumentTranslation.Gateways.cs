/*
 * Declares the gateway contracts for document translation: a scheduler that owns an observable,
 * read-only list of documents and raises property-change notifications, a translation backend
 * driven by scheduler keys, and a flag for whether the legacy flow is in use.
 */
#nullable enable

using System.Collections.ObjectModel;

namespace DeepL.Models.DocumentTranslation {
    public interface IDocumentScheduler : System.ComponentModel.INotifyPropertyChanged {
        ReadOnlyObservableCollection<Document> Documents { get; }

        IList<Document> AddDocuments(IEnumerable<Document> documents);

        bool AddDocument(Document document);

        void InsertDocuments(IEnumerable<Document> documents);

        void RemoveDocument(Document document);

        void CancelDocument(Document document);

        Task<Quotas> GetQuotasAsync(CancellationToken cancel = default);
    }

    /// <summary>
    /// The DocumentSchedulerKey returned by UploadAsync is the handle that the status, download and
    /// cancel methods take; StartTranslationAsync takes the Document instead.
    /// </summary>
    public interface IDocumentTranslate {
        Task DownloadFileAsync(DocumentSchedulerKey documentSchedulerKey, Stream destination, CancellationToken cancel = default);

        Task<DocumentStatus> GetStatusAsync(DocumentSchedulerKey documentSchedulerKey, CancellationToken cancel = default);

        Task<DocumentSchedulerKey> UploadAsync(Stream source, Document document, CancellationToken cancel = default);

        Task StartTranslationAsync(Document document, CancellationToken cancel = default);

        Task CancelAsync(DocumentSchedulerKey documentSchedulerKey, CancellationToken cancel = default);

        Task<Quotas> GetQuotasAsync(CancellationToken cancel = default);
    }

    public interface IDocTransMigrationUsageSpecification {
        bool IsUsingLegacyDocTrans { get; }
    }
}
