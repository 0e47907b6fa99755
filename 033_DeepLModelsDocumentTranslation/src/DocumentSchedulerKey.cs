#nullable enable

namespace DeepL.Models.DocumentTranslation {
    /// <summary>
    /// Id and key of an uploaded document at the service, both base64.
    /// </summary>
    public sealed class DocumentSchedulerKey {
        public string Id { get; init; } = string.Empty;

        public string Key { get; init; } = string.Empty;
    }
}
