using DeepL.NativeApps.Windows.Texts;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.DocumentTranslation.Pdf;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.Views.DocumentTranslation.Pdf;

/// <summary>
/// The PDF notices as message boxes: the OK button gives the notice's action (confirm, continue, visit
/// the page), Cancel its refusal.
/// </summary>
internal class DisplayPdfNotice(
    IDisplayMessageBox displayMessageBox,
    IMessageBoxButtonInfoFactory messageBoxButtonInfoFactory,
    Lazy<PdfDocumentTranslateViewModel> pdfDocumentTranslateViewModel,
    ICurrentTextsViewModel currentTextsViewModel) : IDisplayPdfNotice
{
    private Texts Texts => currentTextsViewModel.CurrentTexts;

    /// <summary>
    /// A free user's consent holds for this upload; a signed-in user's is kept by the account
    /// (ConfirmFailed when it could not be stored).
    /// </summary>
    public PdfNoticeResponse ShowDataPrivacyNotice()
    {
        if (Show(Texts.doctrans_pdf_privacy, messageBoxButtonInfoFactory.CreateOkWithCancel()) != MessageBoxAnswer.Ok)
        {
            return PdfNoticeResponse.Cancel;
        }

        var viewModel = pdfDocumentTranslateViewModel.Value;
        if (!viewModel.IsLoggedIn)
        {
            return PdfNoticeResponse.ConfirmOnce;
        }

        try
        {
            // Run off the UI thread, which waits here, so that no continuation of the save waits for it.
            Task.Run(() => viewModel.SavePdfFeatureAccountConsentAsync()).GetAwaiter().GetResult();
            return PdfNoticeResponse.ConfirmSaved;
        }
        catch (Exception)
        {
            // The view model has logged it.
            return PdfNoticeResponse.ConfirmFailed;
        }
    }

    public PdfSaveConfirmationResponse ShowSaveConfirmation() =>
        Show(Texts.doctrans_pdf_saved, OkWithCancel(Texts.dialog_ok, Texts.doctrans_pdf_saved_undo)) == MessageBoxAnswer.Cancel
            ? PdfSaveConfirmationResponse.Undo
            : PdfSaveConfirmationResponse.Continue;

    public void ShowPdfTeamRestrictionNotice() => Show(Texts.doctrans_pdf_teamRestriction, messageBoxButtonInfoFactory.CreateOk());

    public PdfTeamAdminRestrictionResponse ShowPdfTeamAdminRestrictionNotice() =>
        Show(Texts.doctrans_pdf_teamAdminRestriction, OkWithCancel(Texts.doctrans_pdf_teamAdminRestriction_settings, Texts.dialog_cancel)) == MessageBoxAnswer.Ok
            ? PdfTeamAdminRestrictionResponse.VisitTranslationSettings
            : PdfTeamAdminRestrictionResponse.Cancel;

    public PdfWrittenAuthorizationRequiredResponse ShowPdfWrittenAuthorizationRequiredNotice() =>
        Show(Texts.doctrans_pdf_writtenAuthorization, OkWithCancel(Texts.doctrans_pdf_writtenAuthorization_sales, Texts.dialog_cancel)) == MessageBoxAnswer.Ok
            ? PdfWrittenAuthorizationRequiredResponse.VisitSalesPage
            : PdfWrittenAuthorizationRequiredResponse.Cancel;

    private MessageBoxAnswer Show(string message, IReadOnlyList<MessageBoxButtonInfo> buttons) =>
        displayMessageBox.ShowDialog(Texts.deepl, message, buttons);

    private IReadOnlyList<MessageBoxButtonInfo> OkWithCancel(string ok, string cancel)
    {
        var buttons = messageBoxButtonInfoFactory.CreateOkWithCancel();
        return [buttons[0] with { Text = ok }, buttons[1] with { Text = cancel }];
    }
}
