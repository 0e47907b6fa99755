#nullable enable

namespace DeepL.Models.DocumentTranslation.Pdf {
    /// <summary>
    /// Asks the user, where the account needs it, to confirm the privacy terms for PDF translation.
    /// </summary>
    public interface IPrivacyPolicyConfirm {
        Task<AskForConfirmationResult> AskUserForDataPrivacyConfirm();
    }
}
