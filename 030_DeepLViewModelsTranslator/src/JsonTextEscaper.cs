/*
 * Escapes text for use inside a JSON string literal. Newtonsoft adds double quotes and escapes the
 * text, and the outer quotes are then stripped; for example, a"b becomes a\"b.
 */
using Newtonsoft.Json;

namespace DeepL.ViewModels.Translator
{
    internal class JsonTextEscaper
    {
        public string Escape(string text)
        {
            const char quoteCharacter = '"';
            var escapedText = JsonConvert.ToString(text, quoteCharacter, StringEscapeHandling.Default);
            return escapedText.Length >= 2 && escapedText[0] == quoteCharacter &&
                   escapedText[escapedText.Length - 1] == quoteCharacter
                ? escapedText.Substring(1, escapedText.Length - 2)
                : escapedText;
        }
    }
}
