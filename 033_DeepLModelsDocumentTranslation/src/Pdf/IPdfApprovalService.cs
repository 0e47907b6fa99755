#nullable enable

namespace DeepL.Models.DocumentTranslation.Pdf {
    /// <summary>
    /// The account's PDF translation status and its stored consent.
    /// </summary>
    public interface IPdfApprovalService {
        Task<PdfFeatureStatus> GetPdfFeatureStatusAsync(CancellationToken cancel = default);

        Task SetPdfFeatureAccountConsentAsync(bool accountConsent, CancellationToken cancel = default);
    }
}
