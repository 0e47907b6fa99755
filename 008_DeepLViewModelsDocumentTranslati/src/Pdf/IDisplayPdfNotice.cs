/*
 * Abstracts the PDF consent and restriction dialogs. Each dialog returns the button the user
 * chose, except the team restriction notice, which only informs.
 */
namespace DeepL.ViewModels.DocumentTranslation.Pdf
{
    public interface IDisplayPdfNotice
    {
        PdfNoticeResponse ShowDataPrivacyNotice();
        PdfSaveConfirmationResponse ShowSaveConfirmation();
        void ShowPdfTeamRestrictionNotice();
        PdfTeamAdminRestrictionResponse ShowPdfTeamAdminRestrictionNotice();
        PdfWrittenAuthorizationRequiredResponse ShowPdfWrittenAuthorizationRequiredNotice();
    }

    public enum PdfNoticeResponse 
    { 
        /// <summary>
        /// PdfDocumentTranslateViewModel sends both ConfirmSaved and ConfirmFailed on to the
        /// save-confirmation step, and only Cancel stops the translation there.
        /// </summary>
        Cancel = 0, ConfirmOnce = 1, ConfirmSaved = 2, ConfirmFailed = 3 
    }

    public enum PdfSaveConfirmationResponse 
    { 
        Undo = 0, Continue = 1 
    }

    public enum PdfTeamAdminRestrictionResponse
    {
        Cancel = 0, VisitTranslationSettings = 1
    }

    public enum PdfWrittenAuthorizationRequiredResponse
    {
        Cancel = 0, VisitSalesPage = 1
    }
}
