#nullable enable

namespace DeepL.Models.DocumentTranslation {
    /// <summary>
    /// Why a document failed: the kind the application acts on, the service's messages and its
    /// detailed code (e.g. "812_too_many_non_downloaded_documents").
    /// </summary>
    public sealed class DocumentError {
        public DocumentErrorKind Kind { get; init; }

        public string Message { get; init; } = string.Empty;

        public string LocalizedMessage { get; init; } = string.Empty;

        public string DetailedErrorCode { get; init; } = string.Empty;
    }
}
