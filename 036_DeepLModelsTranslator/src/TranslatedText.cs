using System.Globalization;

namespace DeepL.Models.Translator
{
    /// <summary>
    /// Wrapper for being able to pass the corresponding target language.
    /// </summary>
    public class TranslatedText
    {
        /// <summary>
        /// Neither argument is checked; a null target language is passed as is to the resource
        /// lookup.
        /// </summary>
        public TranslatedText(string text, CultureInfo targetLanguage)
        {
            Text = text;
            TargetLanguage = targetLanguage;
        }

        /// <summary>
        /// Gets the language of the translated text.
        /// </summary>
        public CultureInfo TargetLanguage { get; }

        /// <summary>
        /// Gets the text translated in <see cref="TargetLanguage"/>.
        /// </summary>
        public string Text { get; }
    }
}
