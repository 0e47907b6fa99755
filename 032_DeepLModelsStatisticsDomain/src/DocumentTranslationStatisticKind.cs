/*
 * User actions and outcomes counted for document translation, ending with alias members that reuse
 * values of earlier members.
 */
using System.Diagnostics.CodeAnalysis;

namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// The attribute only silences the named analyzer rule about the enum name's suffix and affects
/// nothing but code analysis.
/// </summary>
[SuppressMessage("Endjin.RecommendedPractices.CSharp", "ENDJIN042:Enum name suffix", Justification = "Type of user action")]
public enum DocumentTranslationStatisticKind
{
    TranslatorFileDropped,
    DragAndDropAreaFileDropped,
    ProBannerClicked,
    OpenClicked,
    RetryClicked,
    CancelClicked,
    DeleteClicked,
    UpgradeBannerClicked,
    TranslationSuccessful,
    TranslationFailed,
    TranslationStarted,
    UpgradeClicked,
    UpgradeOfferClicked,
    GiveFeedbackClicked,
    MissingTargetLanguage,
    TranslationCharactersLimitReached,
    InvalidInputFile,
    TranslationCancelled,
    TranslationFaulted,
    TranslationSuccess,
    TranslationLimitReached,
    ButtonOpenFile,
    DocumentRemoved,
    FileDropped,
    TranslatedDocumentOpened,
    TranslationRequested,
    TranslationRetried,
    Upload,
    /// <summary>
    /// Aliases reuse values: FailedFileSize is InvalidInputFile (16), and TranslationSucceeded is
    /// TranslationSuccess (19), not TranslationSuccessful (8), so a switch can't hold both names of
    /// one pair.
    /// </summary>
    FailedFileSize = InvalidInputFile,
    TranslationCanceled = TranslationCancelled,
    TranslationSucceeded = TranslationSuccess,
    TryDeepLProButtonClicked = UpgradeOfferClicked,
    UpgradeDeepLProSubscriptionClicked = UpgradeClicked,
}
