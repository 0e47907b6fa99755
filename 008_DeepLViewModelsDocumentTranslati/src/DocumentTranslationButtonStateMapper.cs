/*
 * Chooses which action button a document row shows, based on the document's translation status.
 * In-flight states offer Cancel, including the two backend states. Done offers Open, and Cancelled
 * and Removed offer Remove. A failure is split further by error kind: each listed kind maps to
 * Remove or Ok, and any other kind, or a failure with no error object, falls to Retry. Statuses
 * not listed map to Unspecified, which DocumentViewModel turns into Remove.
 */
using DeepL.Models.DocumentTranslation;

namespace DeepL.ViewModels.DocumentTranslation
{
    internal class DocumentTranslationButtonStateMapper : IDocumentTranslationButtonStateMapper
    {
        public DocumentTranslationButtonState Map(Document document)
        {
            // Only the outer Status value selects the branch. The error detail is looked at only
            // when the status is Failed.
            return document.Status.Status switch
            {
                Status.Queued => DocumentTranslationButtonState.Cancel,
                Status.Uploading => DocumentTranslationButtonState.Cancel,
                Status.Translating => DocumentTranslationButtonState.Cancel,
                Status.Downloading => DocumentTranslationButtonState.Cancel,
                Status.Done => DocumentTranslationButtonState.Open,
                Status.Failed => document.Status.DocumentError?.Kind switch
                {
                    DocumentErrorKind.FileTooBig => DocumentTranslationButtonState.Remove,
                    DocumentErrorKind.DocumentNotFound => DocumentTranslationButtonState.Remove,
                    DocumentErrorKind.ExtensionNotSupportedInFileName =>
                        DocumentTranslationButtonState.Remove,
                    DocumentErrorKind.ProOnly => DocumentTranslationButtonState.Remove,
                    DocumentErrorKind.FileSizeZero =>
                        DocumentTranslationButtonState.Remove,
                    DocumentErrorKind.LanguageNotSupported =>
                        DocumentTranslationButtonState.Remove,
                    DocumentErrorKind.QuotaExceeded =>
                        DocumentTranslationButtonState.Remove,
                    DocumentErrorKind.PermissionDenied =>
                        DocumentTranslationButtonState.Remove,
                    DocumentErrorKind.TooManyCharacters =>
                        DocumentTranslationButtonState.Remove,
                    DocumentErrorKind.TooLargeParagraph =>
                        DocumentTranslationButtonState.Ok,
                    DocumentErrorKind.PdfOnlyOneRequestPerDocumentPerLanguage =>
                        DocumentTranslationButtonState.Ok,
                    DocumentErrorKind.LibreOfficeFailedToOpen =>
                        DocumentTranslationButtonState.Ok,
                    DocumentErrorKind.LibreOfficeUnsupportedEncoding =>
                        DocumentTranslationButtonState.Ok,
                    DocumentErrorKind.DeepLResourceExhausted =>
                        DocumentTranslationButtonState.Remove,
                    _ => DocumentTranslationButtonState.Retry
                },
                Status.Cancelled => DocumentTranslationButtonState.Remove,
                Status.Removed => DocumentTranslationButtonState.Remove,
                Status.QueuedInBackend => DocumentTranslationButtonState.Cancel,
                Status.TranslatingInBackend => DocumentTranslationButtonState.Cancel,
                _ => DocumentTranslationButtonState.Unspecified
            };
        }
    }
}
