#nullable enable

namespace DeepL.Models.DocumentTranslation.Pdf {
    /// <summary>
    /// Whether the account may translate PDFs, or which approval is still missing.
    /// </summary>
    public enum PdfFeatureStatus {
        FeatureEnabled,
        FeatureDisabled,
        TeamMemberApprovalRequired,
        WrittenAuthorizationRequired
    }
}
