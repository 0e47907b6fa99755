using System.Collections.Generic;

namespace DeepL.Models.SavedTranslations
{
    /// <summary>
    /// A translation as the translator page sends and receives it (saveTranslation,
    /// loadTranslation); serialized with camel-cased names.
    /// </summary>
    public class HistoryItem
    {
        public HistoryItem(string sourceLanguage, string targetLanguage, string sourceText, string targetText, object? payload)
        {
            SourceLanguage = sourceLanguage;
            TargetLanguage = targetLanguage;
            SourceText = sourceText;
            TargetText = targetText;
            Payload = payload;
        }

        public string SourceLanguage { get; }

        public string TargetLanguage { get; }

        public string SourceText { get; }

        public string TargetText { get; }

        /// <summary>
        /// The page's own data for the entry, passed back to it unchanged.
        /// </summary>
        public object? Payload { get; }

        /// <summary>
        /// Both languages and both texts are needed to show the entry again. Not sent to the page.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsValid => !string.IsNullOrEmpty(SourceLanguage) && !string.IsNullOrEmpty(TargetLanguage)
                               && !string.IsNullOrWhiteSpace(SourceText) && !string.IsNullOrWhiteSpace(TargetText);

        /// <summary>
        /// Reads the object the page passed (its keys as <see cref="HistoryItem"/> serializes them).
        /// A missing key gives null, which makes the item invalid.
        /// </summary>
        public static HistoryItem OfDynamic(dynamic dyn)
        {
            IDictionary<string, object?> values = dyn;
            string Text(string key) => values.TryGetValue(key, out var value) ? value?.ToString() ?? string.Empty : string.Empty;
            return new HistoryItem(Text("sourceLanguage"), Text("targetLanguage"), Text("sourceText"), Text("targetText"),
                values.TryGetValue("payload", out var payload) ? payload : null);
        }
    }
}
