/*
 * Defines the message published once a document has been translated, carrying the document and,
 * when known, how many characters were translated and how long the translation took.
 */
#nullable enable

using DeepL.Models.Messages;

namespace DeepL.Models.DocumentTranslation.Messages {
    /// <summary>
    /// Message being sent when a document has successfully been translated.
    /// </summary>
    public sealed class DocumentTranslationCompleted : Message {
        public Document Document { get; }

        /// <summary>
        /// Both measurements are optional and stay null when the sender omits them.
        /// </summary>
        public int? TranslatedCharacterCount { get; }

        public int? ElapsedTranslationTimeMillis { get; }

        public DocumentTranslationCompleted(Document document, int? translatedCharacterCount = null, int? elapsedTranslationTimeMillis = null) {
            Document = document;
            TranslatedCharacterCount = translatedCharacterCount;
            ElapsedTranslationTimeMillis = elapsedTranslationTimeMillis;
        }
    }
}
