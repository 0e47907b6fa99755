/*
 * Turns a document into the error message text shown for it.
 */
using DeepL.Models.DocumentTranslation;

namespace DeepL.ViewModels.DocumentTranslation;

public interface IDocumentTranslationErrorMessageMapper
{
    string Map(Document document);
}
