/*
 * Turns translated text into clipboard text; both methods may append a free-version footer, and
 * paste text may also get extra newlines for Office programs.
 */
namespace DeepL.Models.Translator
{
    public interface ITextTransformer
    {
        string TransformCopyText(TranslatedText translatedText, ITranslationRequest translationRequest);
        string TransformPasteText(TranslatedText translatedText, ITranslationRequest translationRequest);
    }
}
