/*
 * Delivers translated text; Paste copies and pastes into the request's window and reports success,
 * while WriteToClipboard only copies.
 */
namespace DeepL.Models.Translator
{
    public interface ITextWriter
    {
        bool Paste(TranslatedText translatedText, ITranslationRequest translationRequest);
        void WriteToClipboard(TranslatedText translatedText, ITranslationRequest translationRequest);
    }
}
