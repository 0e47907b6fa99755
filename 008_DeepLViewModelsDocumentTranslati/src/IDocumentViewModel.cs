/*
 * Contract for one document row. It covers the file and target names, time, size and size limits,
 * the target and detected source languages, the status and the owning user. Derived members give
 * the progress stage, the button action and the error message, with one flag for each error kind.
 * The three scheduler methods add, remove or cancel the document's translation job.
 */
using System;
using System.Globalization;
using System.Windows.Input;
using DeepL.Models.DocumentTranslation;
using DeepL.Models.Oidc.Api;
using DeepL.ViewModels.DocumentTranslation.Glossary;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.DocumentTranslation;

public interface IDocumentViewModel
{
    string FileName { get; }
    string ExtensionWithoutPeriod { get; }
    CultureInfo TargetLanguage { get; }
    string TargetFileName { get; set; }
    string DisplayName { get; }
    DateTimeOffset Time { get; }
    string FileSizeDisplay { get; }
    int MaxAllowedFileSizeMiB { get; }
    int MaxAllowedFileSizeMiBForPro { get; }
    /// <summary>
    /// Status and TargetFileName are settable, unlike most members of this row.
    /// </summary>
    DocumentStatus Status { get; set; }
    IUser User { get; }

    bool IsProAccount { get; }
    DocumentTranslationProgressState ProgressState { get; }
    string TranslationProgressText { get; }
    DocumentTranslationButtonState ButtonState { get; }
    bool IsSmallGlossaryPopupOpen { get; set; }

    string ErrorMessage { get; }
    bool IsNormalError { get; }
    bool IsFileTooBigForUploadForFreeUserError { get; }
    bool IsTooManyCharactersForFreeUserError { get; }
    bool IsInvalidTermbaseError { get; }
    bool IsFreeQuotaLimitReachedError { get; }
    /// <summary>
    /// DetailedErrorCode is nullable, and HasDetailedErrorCode pairs with it for bindings.
    /// </summary>
    int? DetailedErrorCode { get; }
    bool HasDetailedErrorCode { get; }

    GlossaryViewModel SelectedGlossary { get; set; }
    bool IsGlossarySelected { get; }
    CultureInfo? DetectedSourceLanguage { get; }
    ICurrentTextsViewModel CurrentTextsViewModel { get; }
    ICommand VisitDeepLProPageForSize { get; }
    ICommand VisitDeepLProPageForCharacters { get; }
    ICommand VisitDeepLProPage { get; }

    void AddToScheduler();
    void RemoveFromScheduler();
    void CancelFromScheduler();
}
