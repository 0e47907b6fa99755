#nullable enable

using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using DeepL.Models.DocumentTranslation.Formality;

namespace DeepL.Models.DocumentTranslation {
    /// <summary>
    /// One file to translate, from the chosen source file to the translated target file. Status,
    /// detected source language and target file name raise PropertyChanged, so views follow them.
    /// </summary>
    public sealed class Document : INotifyPropertyChanged {
        private DocumentStatus status = new(DocumentTranslation.Status.Queued);
        private CultureInfo? detectedSourceLanguage;
        private string targetFileName;

        public Document(Guid id,
                        string fileName,
                        CultureInfo? sourceLanguage,
                        CultureInfo targetLanguage,
                        DateTimeOffset time,
                        string targetFileName,
                        DocTransFormality formality,
                        Guid? termbaseId) {
            Id = id;
            FileName = fileName;
            SourceLanguage = sourceLanguage;
            TargetLanguage = targetLanguage;
            Time = time;
            this.targetFileName = targetFileName;
            Formality = formality;
            TermbaseId = termbaseId;
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        public Guid Id { get; }

        /// <summary>
        /// Full path of the source file.
        /// </summary>
        public string FileName { get; }

        /// <summary>
        /// Null when the source language is detected by the service.
        /// </summary>
        public CultureInfo? SourceLanguage { get; }

        public bool IsSourceLanguageAutomaticallyDetected => SourceLanguage is null;

        public CultureInfo TargetLanguage { get; }

        public DateTimeOffset Time { get; }

        public DocTransFormality Formality { get; }

        public Guid? TermbaseId { get; set; }

        public int? TermbaseDictionaryId { get; set; }

        /// <summary>
        /// Id and key the service gave the uploaded document (base64), empty before the upload.
        /// </summary>
        public string SchedulerId { get; set; } = string.Empty;

        public string SchedulerKey { get; set; } = string.Empty;

        /// <summary>
        /// Lower-case extension with its period, e.g. ".docx".
        /// </summary>
        public string Extension => DocumentFileExtensions.GetExtension(FileName);

        public string ExtensionWithoutPeriod => Extension.TrimStart('.');

        public string DisplayName => Path.GetFileName(FileName);

        public string TargetFileName {
            get => targetFileName;
            set => Set(ref targetFileName, value);
        }

        public DocumentStatus Status {
            get => status;
            set => Set(ref status, value);
        }

        public CultureInfo? DetectedSourceLanguage {
            get => detectedSourceLanguage;
            set => Set(ref detectedSourceLanguage, value);
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = "") {
            if (EqualityComparer<T>.Default.Equals(field, value)) {
                return;
            }

            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
