using System;

namespace DeepL.Models.SavedTranslations
{
    /// <summary>
    /// A translation the user saved from the translator page. Languages are the page's language
    /// codes; Payload is the page's own data for the entry as JSON, empty when there is none.
    /// </summary>
    public class SavedTranslation
    {
        public SavedTranslation(Guid id, string sourceLanguage, string sourceText, string targetLanguage, string targetText, string payload)
        {
            Id = id;
            SourceLanguage = sourceLanguage;
            SourceText = sourceText;
            TargetLanguage = targetLanguage;
            TargetText = targetText;
            Payload = payload;
        }

        public Guid Id { get; }

        public string SourceLanguage { get; }

        public string SourceText { get; }

        public string TargetLanguage { get; }

        public string TargetText { get; }

        public string Payload { get; }
    }
}
