/*
 * Turns a document into the action its row's button should offer.
 */
using DeepL.Models.DocumentTranslation;

namespace DeepL.ViewModels.DocumentTranslation;

public interface IDocumentTranslationButtonStateMapper
{
    DocumentTranslationButtonState Map(Document document);
}
