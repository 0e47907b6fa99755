/*
 * Declares what a quick translate window's view model offers its view and collaborators, plus the
 * enums for translation progress, errors, paste outcome, close reasons and user triggers. The view
 * binds to the properties and commands. The replace view models in this namespace read
 * Translation, TargetLanguage and QuickTranslationState, and call CloseWindow after replacing
 * text. The trackers turn QuickTranslationError, QuickTranslateTrigger and
 * QuickTranslateCloseReason into statistic values, so a new member added to these enums without
 * extending the trackers' switches is recorded as Unspecified or None.
 */
using DeepL.Models.Tooling;
using DeepL.ViewModels.QuickTranslate.Replace;
using MrMeeseeks.ResXToViewModelGenerator;
using System;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DeepL.ViewModels.QuickTranslate;

public interface IQuickTranslateViewModel
{
    // misc
    IObservable<Unit> ObserveClose { get; }
    ICurrentTextsViewModel CurrentTextsViewModel { get; }
    int WindowTop { get; set; }
    int WindowLeft { get; set; }
    int WindowMinWidth { get; }
    int WindowMinHeight { get; }
    bool ShowNudge { get; }
    bool HighlightReplace { get; }

    // target language
    IQuickTranslateLanguageViewModel[] PossibleLanguages { get; }
    IQuickTranslateLanguageViewModel TargetLanguage { get; }
    ObservableCollection<IQuickTranslateLanguageViewModel> RecentlyUsedLanguages { get; }
    bool HasRecentlyUsedLanguages { get; }
    bool IsTargetLanguagePopupOpen { get; set; }
    ICommand OpenTargetLanguagePopupCommand { get; }
    ICommand SelectTargetLanguageCommand { get; }
    string SelectedTargetLanguageSpeechText { get; }

    // translation
    QuickTranslationState QuickTranslationState { get; }
    string Translation { get; }
    QuickTranslationError QuickTranslationError { get; }
    bool ShowTranslatingIndicator { get; }
    ToolingTranslateResult? LastTextTranslationResult { get; }
    int MaxTextLength { get; }
    bool IsAnonymousUser { get; }
    bool IsFreeUser { get; }
    string InvoluntaryLogoutMessage { get; }
    
    // other buttons
    ICommand CopyTranslationCommand { get; }
    ICommand OpenDeepLCommand { get; }
    ICommand RetryTranslationCommand { get; }
    ICommand ShowSignUpCommand { get; }
    ICommand ShowTryProCommand { get; }
    ICommand ShowLoginCommand { get; }
    ICommand AcceptInvoluntaryLogoutCommand { get; }

    // deactivate quick translate
    bool IsQuickTranslateDeactivationPopupOpen { get; set; }
    ICommand OpenDeactivatePopupCommand { get; }
    ICommand DeactivateQuickTranslateCommand { get; }
    IQuickTranslateReplaceViewModel QuickTranslateReplaceViewModel { get; }

    bool IsInOnboardingMode { get; }

    // methods
    void OpenTargetLanguagePopup(QuickTranslateTrigger trigger);
    void CloseTargetLanguagePopup();
    void CancelTranslation();
    Task CopyToClipboardAsync(QuickTranslateTrigger trigger);
    Task OpenDeepLAppAsync(QuickTranslateTrigger trigger);
    void SendCloseStatistic(QuickTranslateCloseReason closeReason);
    void OnShow();
    /// <summary>
    /// The replace view models call this with TextReplaced once the translation has been put into
    /// the source application.
    /// </summary>
    void CloseWindow(QuickTranslateCloseReason closeReason);
}

/// <summary>
/// States the translation can be in; the tracker reports an error only when the state is Error.
/// </summary>
public enum QuickTranslationState
{
    Unspecified,
    Preparing,
    SourceLanguage,
    SourceLanguageFinished,
    Translating,
    TranslationFinished,
    Error,
    WaitingForAdditionalTranslation,
    RequestingAdditionalTranslation,
}

public enum QuickTranslationError
{
    Unspecified,
    TextTooLong,
    InvoluntaryLogout,
    Generic,
    UsageLimitReached,
}

/// <summary>
/// Progress of putting the translation into the source application: the full replace view model
/// goes from Preparing to Pasting, then ends in Finished, NotPossible or Error.
/// </summary>
public enum QuickTranslationPasteState
{
    Unspecified,
    Preparing,
    Pasting,
    Finished,
    NotPossible,
    Error,
}

public enum QuickTranslateCloseReason
{
    Unspecified,
    DeepLAppOpened,
    TextCopied,
    TextReplaced,
    WindowLostFocus,
    UserPressedCloseShortcut,
    UserClickedXButton,
    UserClickedCloseButton,
    SettingsOpened,
    InactiveSubscription,
    QuickTranslateDeactivated,
    SignUp,
    TryPro,
    Login,
    HardBlock,
}

/// <summary>
/// How the user started an action; the replace commands pass MouseClick.
/// </summary>
public enum QuickTranslateTrigger
{
    Unspecified,
    KeyboardShortcut,
    MouseClick,
}
