#nullable enable

using System.Globalization;

namespace DeepL.Models.DocumentTranslation {
    /// <summary>
    /// Where a document stands, with what that stage reports: remaining time while translating, the
    /// character count when done, the error when failed.
    /// </summary>
    public sealed class DocumentStatus {
        public DocumentStatus() {
        }

        public DocumentStatus(Status status) {
            Status = status;
        }

        public Status Status { get; init; }

        public TimeSpan Remaining { get; init; }

        public int? TranslatedCharacterCount { get; init; }

        public CultureInfo? DetectedSourceLanguage { get; init; }

        public DocumentError? DocumentError { get; init; }
    }
}
