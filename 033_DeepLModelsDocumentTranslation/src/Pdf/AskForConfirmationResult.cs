#nullable enable

namespace DeepL.Models.DocumentTranslation.Pdf {
    /// <summary>
    /// Outcome of asking the user to confirm the privacy terms before a PDF is uploaded.
    /// </summary>
    public enum AskForConfirmationResult {
        NoNeedToConfirm,
        ConfirmedOnce,
        Cancelled,
        ContinueWithoutPoliciesApprovalDueToUnexpectedError
    }
}
