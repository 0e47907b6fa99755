/*
 * Builds the localized error text shown for a failed document translation. Map returns an empty
 * string for any status other than Failed. Otherwise it switches on the error kind and picks a
 * string from the current text set, filling placeholders with the target language name, the file
 * extension or a size limit where the text needs them. Two kinds depend on context:
 * TooManyCharacters on whether the current user is a Pro account, and XLIFFError on the document's
 * extension. Unlisted kinds and a missing error object fall back to the generic translation error
 * text.
 */
using System;
using DeepL.Models.DocumentTranslation;
using DeepL.Models.DocumentTranslation.Plans;
using DeepL.Models.Localization;
using DeepL.Models.Oidc.Api;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation
{
    internal class DocumentTranslationErrorMessageMessageMapper : IDocumentTranslationErrorMessageMapper
    {
        /// <summary>
        /// The injected collaborators are read only inside Map, so each call reflects the culture
        /// names, text set, plan limits and user current at that moment.
        /// </summary>
        private readonly ICultures cultures;
        private readonly ICurrentTextsViewModel currentTextsViewModel;
        private readonly ICurrentUser currentUser;
        private readonly IDocumentTranslationPlanManager documentTranslationPlanManager;

        public DocumentTranslationErrorMessageMessageMapper(
            ICultures cultures,
            ICurrentTextsViewModel currentTextsViewModel,
            IDocumentTranslationPlanManager documentTranslationPlanManager,
            ICurrentUser currentUser
        )
        {
            this.cultures = cultures;
            this.currentTextsViewModel = currentTextsViewModel;
            this.currentUser = currentUser;
            this.documentTranslationPlanManager = documentTranslationPlanManager;
        }

        public string Map(Document document)
        {
            var texts = currentTextsViewModel.CurrentTexts;
            // A document that has not failed gets no message, so a caller can assign the result
            // unconditionally; DocumentViewModel does this and so clears its ErrorMessage.
            if (document.Status.Status != Status.Failed)
            {
                return string.Empty;
            }

            // A null DocumentError gives a null Kind, which matches only the discard arm and so
            // yields doctrans_translation_error.
            return document.Status.DocumentError?.Kind switch
            {
                DocumentErrorKind.LanguagesMustBeDifferent =>
                    string.Format(
                        texts.doctrans_error_languages_equal,
                        cultures.GetLocalizedLanguageName(
                            document.TargetLanguage
                        )
                    ),
                DocumentErrorKind.FileTooBig =>
                    string.Format(
                        texts.doctrans_error_file_too_big,
                        Math.Round(
                            documentTranslationPlanManager
                                .GetPlan(
                                    DocumentTranslationProduct
                                        .ProUltimate
                                )
                                .GetAllowedFileSize(document.Extension) / 1024d / 1024d
                        )
                    ),
                DocumentErrorKind.DocumentNotFound =>
                    texts.doctrans_document_not_found,
                DocumentErrorKind.ProOnly => texts.documents_error_fileType_proOnly,
                DocumentErrorKind.PermissionDenied =>
                    texts.documents_error_client_permissionDenied,
                DocumentErrorKind.DeepLResourceExhausted =>
                    texts.documents_error_translation_teamResourceExhausted,
                DocumentErrorKind.ExtensionNotSupportedInFileName =>
                    string.Format(
                        texts.doctrans_error_extension_not_supported,
                        document.ExtensionWithoutPeriod
                    ),
                DocumentErrorKind.DownloadFailed =>
                    texts.doctrans_error_download_failed,
                DocumentErrorKind.InvalidGlossary =>
                    texts.doctrans_error_invalid_glossary,
                DocumentErrorKind.UploadFailedFileMayNotExist =>
                    texts.documents_error_client_uploadFailed,
                DocumentErrorKind.FileSizeZero =>
                    texts.documents_error_client_fileSizeZero,
                DocumentErrorKind.LanguageNotSupported =>
                    texts.documents_error_translation_languageIsNotSupported,
                DocumentErrorKind.TooManyErrorsInDocument =>
                    texts.documents_error_translation_tooManyErrorsInDocument,
                DocumentErrorKind.TooLargeParagraph =>
                    texts.documents_error_translation_tooLargeParagraph,
                DocumentErrorKind.TranslationFailFilesShareFailed =>
                    texts.documents_error_translation_internal,
                DocumentErrorKind.ClientDownloadFailed =>
                    texts.documents_error_client_downloadFailed,
                DocumentErrorKind.PdfOnlyOneRequestPerDocumentPerLanguage =>
                    texts.documents_error_translation_pdfEncrypted,
                DocumentErrorKind.TooManyCharacters =>
                    currentUser.User.IsProAccount
                        ? texts.documents_error_translation_tooManyCharacters_pro
                        : texts.documents_error_translation_tooManyCharacters_free,
                DocumentErrorKind.XLIFFError => document.Extension.Equals(".xliff")
                    ? texts.documents_error_translation_xliffIssue
                    : texts.doctrans_translation_error,
                DocumentErrorKind.LibreOfficeFailedToOpen =>
                    texts.documents_error_translation_failedToOpen,
                DocumentErrorKind.LibreOfficeUnsupportedEncoding =>
                    texts.documents_error_translation_unsupportedEncoding,
                DocumentErrorKind.QueueLimitReached =>
                    texts.doctrans_error_inflight_limit_reached,
                DocumentErrorKind.QueueLimitReachedNotDownloadedTranslations =>
                    texts.doctrans_error_too_many_nonDownloaded_documents,
                _ => texts.doctrans_translation_error
            };
        }
    }
}
