/*
 * Each added document gets a background TranslateAsync task with its own CancellationTokenSource,
 * kept in the running map. Start fills that map, Stop and Dispose cancel entries in it, and
 * TranslateAsync clears its own entry when it ends. TranslateAsync runs the stages in order, and
 * each stage turns its exceptions into one mapped error through its own try block, so the outer
 * catch only picks the final status. The document's SchedulerId and SchedulerKey tie the local
 * entry to the service, and Stop uses them for the remote cancel once an upload has set them. The
 * background task writes every status through SetStatus, so it stops writing once its token is
 * cancelled.
 */
#nullable enable

using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using DeepL.Models.DocumentTranslation.Messages;
using DeepL.Models.Glossary;
using DeepL.Models.Oidc.Api;
using DeepL.Utilities.DI;
using DeepL.Utilities.Events;
using DeepL.Utilities.Logging;

namespace DeepL.Models.DocumentTranslation {
    /// <summary>
    /// Keeps the document list and runs each added document through the service: upload, find the
    /// glossary's dictionary for the language pair, start, poll the status, download into the target
    /// file. Failures end as a failed status whose error
    /// comes from DocumentTranslationExceptionMapper; a finished document is announced with
    /// DocumentTranslationCompleted.
    /// </summary>
    internal sealed class DocumentScheduler : IDocumentScheduler, IContainerInstance, IDisposable {
        /// <summary>
        /// One second between status requests, both while waiting for a detected source language
        /// and while waiting for the translation; the delay takes the token, so Stop ends a wait at
        /// once.
        /// </summary>
        private static readonly TimeSpan pollInterval = TimeSpan.FromSeconds(1);

        private readonly IDocumentTranslate documentTranslate;
        private readonly IGlossaryRequester glossaryRequester;
        private readonly IEventPublisher eventPublisher;
        private readonly ILogger logger;
        /// <summary>
        /// Private backing list for Documents; outside code sees only the read-only wrapper, so
        /// adding and removing go through this class.
        /// </summary>
        private readonly ObservableCollection<Document> documents = new();
        /// <summary>
        /// Maps each document to the token source of its current run; every access is under a lock
        /// on this map, since background tasks and the caller's thread both use it.
        /// </summary>
        private readonly Dictionary<Document, CancellationTokenSource> running = new();

        public DocumentScheduler(IDocumentTranslate documentTranslate, IGlossaryRequester glossaryRequester, IEventPublisher eventPublisher, ILogger logger) {
            this.documentTranslate = documentTranslate;
            this.glossaryRequester = glossaryRequester;
            this.eventPublisher = eventPublisher;
            this.logger = logger;
            // The wrapper follows later changes to the backing list, so it is built once here.
            Documents = new ReadOnlyObservableCollection<Document>(documents);
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        public ReadOnlyObservableCollection<Document> Documents { get; }

        /// <summary>
        /// Returns the documents that were taken; one already in the list is not taken again.
        /// </summary>
        public IList<Document> AddDocuments(IEnumerable<Document> documentsToAdd)
            => documentsToAdd.Where(AddDocument).ToList();

        /// <summary>
        /// The newest document goes to the top of the list and is translated at once.
        /// </summary>
        public bool AddDocument(Document document) {
            // Document does not override Equals, so this compares references: a different Document
            // object with the same Id counts as new.
            if (documents.Contains(document)) {
                return false;
            }

            documents.Insert(0, document);
            Start(document);
            return true;
        }

        /// <summary>
        /// Saved documents go below the current ones; those saved before they were finished are
        /// translated again, since the service's key for them was not kept.
        /// </summary>
        public void InsertDocuments(IEnumerable<Document> documentsToInsert) {
            // Where is evaluated item by item while the list grows, so a document that appears
            // twice in the input is added only once.
            foreach (var document in documentsToInsert.Where(document => !documents.Contains(document))) {
                documents.Add(document);
                // Done, Failed and Cancelled are end states and keep their saved status; any other
                // status starts from upload again, because Start clears the scheduler id and key.
                if (document.Status.Status is not (Status.Done or Status.Failed or Status.Cancelled)) {
                    Start(document);
                }
            }
        }

        public void RemoveDocument(Document document) {
            // Stop comes first, so the run's token is already cancelled when Removed is set, and
            // SetStatus keeps the background task from replacing it.
            Stop(document);
            documents.Remove(document);
            document.Status = DocumentStatuses.Removed();
        }

        public void CancelDocument(Document document) {
            // For a document that is not running, Stop does nothing and only the status changes to
            // Cancelled.
            Stop(document);
            document.Status = DocumentStatuses.Cancelled();
        }

        /// <summary>
        /// Passes straight through to the service client with the caller's token.
        /// </summary>
        public Task<Quotas> GetQuotasAsync(CancellationToken cancel = default) => documentTranslate.GetQuotasAsync(cancel);

        public void Dispose() {
            // Cancelling makes each run end through its silent catch; their finally blocks then
            // find no entry left to remove.
            lock (running) {
                foreach (var cancellation in running.Values) {
                    cancellation.Cancel();
                }

                running.Clear();
            }
        }

        private void Start(Document document) {
            // A fresh token source per run, so a restarted document never reuses one that an
            // earlier Stop cancelled.
            var cancellation = new CancellationTokenSource();
            lock (running) {
                running[document] = cancellation;
            }

            // Cleared before the task starts, so that Stop, seeing an empty id, does not cancel a
            // service document from an earlier run; TranslateAsync sets both again after upload.
            document.SchedulerId = string.Empty;
            document.SchedulerKey = string.Empty;
            // Set directly rather than through SetStatus, because the new token cannot be
            // cancelled yet.
            document.Status = new DocumentStatus(Status.Queued);
            // Nothing awaits this task; TranslateAsync handles its own exceptions and its own
            // cleanup.
            _ = Task.Run(() => TranslateAsync(document, cancellation));
        }

        /// <summary>
        /// Stops the local work and, once the document is at the service, cancels it there too.
        /// </summary>
        private void Stop(Document document) {
            lock (running) {
                // Remove and Cancel happen under one lock, so a token is cancelled at most once,
                // and a run that has already finished is not cancelled at the service.
                if (!running.Remove(document, out var cancellation)) {
                    return;
                }

                cancellation.Cancel();
            }

            // An empty id means no upload has returned a key yet, so there is nothing to cancel at
            // the service.
            if (document.SchedulerId.Length == 0) {
                return;
            }

            var key = new DocumentSchedulerKey { Id = document.SchedulerId, Key = document.SchedulerKey };
            // The remote cancel is not awaited; a failure is only logged, and on success the
            // continuation does not run.
            _ = documentTranslate.CancelAsync(key)
                                 .ContinueWith(task => logger.Warning(task.Exception!, "Could not cancel the translation of {Document}", document.DisplayName),
                                               TaskContinuationOptions.OnlyOnFaulted);
        }

        private async Task TranslateAsync(Document document, CancellationTokenSource cancellation) {
            var cancel = cancellation.Token;
            // Measures the whole run, from upload to download, for the duration in
            // DocumentTranslationCompleted; the int cast holds up to 2,147,483,647 ms, about 24.8
            // days.
            var stopwatch = Stopwatch.StartNew();
            try {
                SetStatus(document, DocumentStatuses.Uploading(), cancel);
                DocumentSchedulerKey key;
                try {
                    // The stream is disposed when this try block ends, so the source file is not
                    // held open while the task polls.
                    await using var source = File.OpenRead(document.FileName);
                    key = await documentTranslate.UploadAsync(source, document, cancel);
                }
                catch (Exception exception) {
                    throw DocumentTranslationExceptionMapper.MapUploadException(exception);
                }

                // Stored right after upload, so Stop can cancel the service document from here on.
                document.SchedulerId = key.Id;
                document.SchedulerKey = key.Key;

                // With a glossary, the dictionary id must be known before the translation starts;
                // false means the service already ended the document and its status is set.
                if (document.TermbaseId is not null) {
                    if (!await FindTermbaseDictionaryAsync(document, key, cancel)) {
                        return;
                    }
                }

                try {
                    await documentTranslate.StartTranslationAsync(document, cancel);
                }
                catch (Exception exception) {
                    throw DocumentTranslationExceptionMapper.MapStartTranslationException(exception);
                }

                // Null means the service reported Failed or Cancelled, and WaitForTranslationAsync
                // has already set that status.
                var doneStatus = await WaitForTranslationAsync(document, key, cancel);
                if (doneStatus is null) {
                    return;
                }

                // The service's done status is kept aside and applied only after the download
                // succeeds, so Done is not shown for a file that was not saved.
                SetStatus(document, new DocumentStatus(Status.Downloading), cancel);
                await DownloadAsync(document, key, cancel);

                SetStatus(document, doneStatus, cancel);
                eventPublisher.Publish(new DocumentTranslationCompleted(document, doneStatus.TranslatedCharacterCount, (int)stopwatch.ElapsedMilliseconds));
            }
            catch (Exception exception) when (!cancel.IsCancellationRequested) {
                // A stage's exception arrives already mapped; anything else, such as an exception
                // from a PropertyChanged handler, goes through the waiting mapper. After a
                // cancellation, the filter above sends exceptions to the silent catch instead.
                var mapped = exception as DocumentTranslationException ?? DocumentTranslationExceptionMapper.MapWaitingException(exception);
                logger.Warning(exception, "Could not translate {Document}", document.DisplayName);
                // A mapped Cancelled kind becomes the plain Cancelled status with no error; any
                // other kind is stored with its message and detailed code.
                SetStatus(document, mapped.DocumentErrorKind == DocumentErrorKind.Cancelled
                                      ? DocumentStatuses.Cancelled()
                                      : DocumentStatuses.Failed(mapped.Message, mapped.DetailedErrorCode, mapped.DocumentErrorKind), cancel);
            }
            catch (Exception) {
                // Cancelled or removed by the user, who already set the status.
            }
            finally {
                lock (running) {
                    // Only this run's own entry is removed; if a restart has put a new token
                    // source in place, that entry stays for the new run.
                    if (running.TryGetValue(document, out var current) && current == cancellation) {
                        running.Remove(document);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the id of the glossary's dictionary for the document's language pair; a detected source
        /// language is waited for first. Returns false when the service reported a failure meanwhile.
        /// </summary>
        private async Task<bool> FindTermbaseDictionaryAsync(Document document, DocumentSchedulerKey key, CancellationToken cancel) {
            // A given source language skips the loop; with automatic detection, the service is
            // polled until its analysis reports the language.
            var sourceLanguage = document.SourceLanguage;
            while (sourceLanguage is null) {
                DocumentStatus status;
                try {
                    status = await documentTranslate.GetStatusAsync(key, cancel);
                }
                catch (Exception exception) {
                    throw DocumentTranslationExceptionMapper.MapAnalysisException(exception);
                }

                switch (status.Status) {
                    case Status.Analysed:
                        document.DetectedSourceLanguage = status.DetectedSourceLanguage;
                        sourceLanguage = status.DetectedSourceLanguage;
                        break;
                    case Status.Failed:
                    case Status.Cancelled:
                        // The service's own status, with its error, becomes the document's status,
                        // and the translation is never started.
                        SetStatus(document, status, cancel);
                        return false;
                    // Any other status means the analysis is still running, which is shown as
                    // QueuedInBackend.
                    default:
                        SetStatus(document, new DocumentStatus(Status.QueuedInBackend), cancel);
                        await Task.Delay(pollInterval, cancel);
                        break;
                }
            }

            Termbase termbase;
            try {
                // TermbaseId is not null here, because TranslateAsync calls this method only when
                // it is set.
                termbase = await glossaryRequester.GetTermbaseAsync(UserProduct.DocumentTranslation, document.TermbaseId!.Value, cancel);
            }
            catch (Exception exception) {
                throw DocumentTranslationExceptionMapper.MapTermbaseException(exception);
            }

            // Takes the first dictionary whose two languages match by two-letter code; for
            // example, a de-DE document into en-GB matches a de to en dictionary, and no match
            // fails with GlossaryLanguageNotSupported.
            var dictionary = termbase.TermDictionaryInfos.FirstOrDefault(info => SameLanguage(info.SourceLanguage, sourceLanguage!)
                                                                                 && SameLanguage(info.TargetLanguage, document.TargetLanguage))
                             ?? throw new DocumentTranslationException(DocumentErrorKind.GlossaryLanguageNotSupported);
            // Set on the document because StartTranslationAsync receives only the document.
            document.TermbaseDictionaryId = dictionary.Id;
            return true;

            // Glossaries are kept per language, so en-US and en-GB both use the "en" dictionary.
            static bool SameLanguage(System.Globalization.CultureInfo a, System.Globalization.CultureInfo b)
                => a.TwoLetterISOLanguageName == b.TwoLetterISOLanguageName;
        }

        /// <summary>
        /// Polls until the service is done; returns the done status, or null when the service
        /// reports a failure or a cancellation, which is then the document's status.
        /// </summary>
        private async Task<DocumentStatus?> WaitForTranslationAsync(Document document, DocumentSchedulerKey key, CancellationToken cancel) {
            // Ends only by returning or throwing; a cancelled token ends it at the latest through
            // the cancellable delay.
            while (true) {
                DocumentStatus status;
                try {
                    status = await documentTranslate.GetStatusAsync(key, cancel);
                }
                catch (Exception exception) {
                    // A failed poll ends the run at once; it is not retried.
                    throw DocumentTranslationExceptionMapper.MapWaitingException(exception);
                }

                switch (status.Status) {
                    case Status.Done:
                        return status;
                    case Status.Failed:
                    case Status.Cancelled:
                        SetStatus(document, status, cancel);
                        return null;
                    case Status.Analysed:
                        // Analysed still counts as waiting here, but the detected language is
                        // recorded on the document for the view.
                        document.DetectedSourceLanguage = status.DetectedSourceLanguage;
                        SetStatus(document, new DocumentStatus(Status.QueuedInBackend), cancel);
                        break;
                    case Status.Translating:
                        // Each Translating poll replaces the status, so the remaining time shown
                        // updates about once a second.
                        SetStatus(document, DocumentStatuses.Translating(status.Remaining), cancel);
                        break;
                    default:
                        SetStatus(document, new DocumentStatus(Status.QueuedInBackend), cancel);
                        break;
                }

                await Task.Delay(pollInterval, cancel);
            }
        }

        /// <summary>
        /// Once the user cancelled or removed the document, the status they caused stays.
        /// </summary>
        private static void SetStatus(Document document, DocumentStatus status, CancellationToken cancel) {
            // This is the run's own token, so a cancelled run stops writing statuses while a
            // restarted run with a new token can still write them.
            if (!cancel.IsCancellationRequested) {
                document.Status = status;
            }
        }

        /// <summary>
        /// A download that fails leaves no partial file behind.
        /// </summary>
        private async Task DownloadAsync(Document document, DocumentSchedulerKey key, CancellationToken cancel) {
            try {
                // File.Create truncates an existing target; the stream is closed before the catch
                // runs, so it cannot block the delete there.
                await using (var destination = File.Create(document.TargetFileName)) {
                    await documentTranslate.DownloadFileAsync(key, destination, cancel);
                }
            }
            catch (Exception exception) {
                // These are the errors File.Create raises for a missing folder or denied access;
                // File.Delete on the same path would throw again and hide the original exception.
                if (exception is not (DirectoryNotFoundException or UnauthorizedAccessException)) {
                    File.Delete(document.TargetFileName);
                }

                // Thrown after the cleanup, so the outer catch receives the mapped download error.
                throw DocumentTranslationExceptionMapper.MapDownloadException(exception);
            }
        }
    }
}
