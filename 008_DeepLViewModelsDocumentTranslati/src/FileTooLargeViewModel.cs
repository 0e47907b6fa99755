/*
 * Backs the notice shown when chosen files exceed the upload size limit. It exposes size limits in
 * MiB for the view and reports each rejected file as a statistic. The limits are recomputed from
 * DocumentExtensions on every property read, using a sample extension per file kind, with the flag
 * set for the Pro properties and cleared for the free PDF one.
 * SendFailedDocumentTranslationStatistic walks the file list passed at construction and publishes
 * one upload statistic per file through the event publisher.
 */
using System.Collections.Generic;
using DeepL.Models.DocumentTranslation;
using DeepL.Models.Statistics.Domain;
using DeepL.Utilities.Events;
using DeepL.Utilities.FileSystem;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation
{
    internal class FileTooLargeViewModel : IFileTooLargeViewModel
    {
        private readonly IEventPublisher eventPublisher;
        /// <summary>
        /// Enumerated afresh on every SendFailedDocumentTranslationStatistic call, so a lazy
        /// sequence is evaluated again each time.
        /// </summary>
        private readonly IEnumerable<string> tooLargeFiles;
        private readonly IFileSystem fileSystem;

        public ICurrentTextsViewModel CurrentTextsViewModel { get; }
        public int MaxAllowedFileSizeMiBForProGeneric => DocumentExtensions.GetMaxAllowedFileSizeForUploadMiB(".docx", true);
        public int MaxAllowedFileSizeMiBForProHtml => DocumentExtensions.GetMaxAllowedFileSizeForUploadMiB(".html", true);
        public int MaxAllowedFileSizeMiBForProTxt => DocumentExtensions.GetMaxAllowedFileSizeForUploadMiB(".txt", true);
        public int MaxAllowedFileSizeMiBForFreePdf => DocumentExtensions.GetMaxAllowedFileSizeForUploadMiB(".pdf", false);
        public int MaxAllowedFileSizeMiBForProPdf => DocumentExtensions.GetMaxAllowedFileSizeForUploadMiB(".pdf", true);

        public FileTooLargeViewModel(IEnumerable<string> tooLargeFiles, ICurrentTextsViewModel currentTextsViewModel, IFileSystem fileSystem, IEventPublisher eventPublisher)
        {
            CurrentTextsViewModel = currentTextsViewModel;
            this.eventPublisher = eventPublisher;
            this.tooLargeFiles = tooLargeFiles;
            this.fileSystem = fileSystem;
        }

        public void SendFailedDocumentTranslationStatistic()
        {
            foreach (var tooLargeFile in tooLargeFiles)
            {
                // The error kind records the size failure. The byte size is read from the file
                // system when the statistic is sent, not when the file was rejected.
                var statisticData = new DocumentTranslationStatisticData(
                    FileExtensions.GetExtension(tooLargeFile),
                    null,
                    DocumentTranslationStatisticErrorKind.DocumentExceedsMaximumSize,
                    fileSystem.GetFileSizeBytes(tooLargeFile)
                );
                var uploadStatistic = new DocumentTranslationStatistic(
                    DocumentTranslationStatisticKind.Upload,
                    ViewOpenedKind.None,
                    statisticData
                );
                eventPublisher.Publish(uploadStatistic);
            }
        }
    }
}
