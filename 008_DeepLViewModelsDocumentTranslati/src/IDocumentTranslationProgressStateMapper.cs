/*
 * Turns a document into the progress stage shown for it.
 */
using DeepL.Models.DocumentTranslation;

namespace DeepL.ViewModels.DocumentTranslation;

public interface IDocumentTranslationProgressStateMapper
{
    DocumentTranslationProgressState Map(Document document);
}
