/*
 * JSON shape of the target text and language data that the page passes back. The attributes map
 * each property to a camelCase key such as "targetLang". Every property is nullable because any
 * key may be absent.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace DeepL.ViewModels.Translator
{
    internal class TextAndLangInfo
    {
        [JsonProperty("sourceLang")]
        public string? SourceLanguage { get; set; }

        [SuppressMessage("ReSharper", "IdentifierTypo")]
        [SuppressMessage("Design", "CA5304:Return type is not culture-independent", Justification = "Not UI specific, but a technical parameter")]
        [JsonProperty("selectedSourceLang")]
        public string? SelectedSourceLanguage { get; set; }

        [JsonProperty("targetLang")]
        public string? TargetLanguage { get; set; }

        /// <summary>
        /// A missing value becomes an empty string when TranslatorBridge builds a TranslatedText.
        /// </summary>
        [JsonProperty("translatedText")]
        public string? TranslatedText { get; set; }
    }
}
