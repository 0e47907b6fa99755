/*
 * Immutable record of one quick translate event. The action, target language and source text
 * length are required. Result length, languages, error, trigger, source app and close reason are
 * optional init-only values. Unset optional values keep their defaults, so most of the enums read
 * as Unspecified. The nested enums hold the action, close, error and trigger codes, many with
 * alias members that reuse an earlier value.
 */
using System.Globalization;

namespace DeepL.Models.Statistics.Domain;

public class QuickTranslateStatistic : Statistic
{
    /// <summary>
    /// Implicit values run from 0, and aliases reuse values: TranslationRequested equals Started
    /// (21), not TranslationStarted (0), and Copy and TextCopied both equal CopiedResult.
    /// </summary>
    public enum Action
    {
        TranslationStarted,
        TranslationSuccessful,
        TranslationFailed,
        TranslationCancelled,
        CopyText,
        ReplaceTextStarted,
        ReplaceTextSuccessful,
        ReplaceTextFailed,
        OpenTargetLanguageSelector,
        ChangeTargetLanguage,
        AppOpened,
        QuickTranslateClosed,
        NudgeShown,
        OpenSettings,
        QuickTranslateOpened,
        QuickTranslateDeactivated,
        AnonymousUserLimitReached,
        FreeUserLimitReached,
        ProUserLimitReached,
        HardBlock,
        InvoluntaryLogout,
        Started,
        Succeeded,
        Failed,
        Cancelled,
        ClosedByCrossButton,
        ClosedByShortcut,
        CopiedResult,
        PinnedWindow,
        UnpinnedWindow,
        OpenInMainWindow,
        ClosedByFocusLost,
        ClosedBySelect,
        ClosedByCloseWord,
        SelectionModeTriggered,
        HotkeyTriggered,
        QuickTranslateEnabled,
        QuickTranslateDisabled,
        QuickTranslateSettingsOpened,
        QuickTranslateNotificationOpened,
        QuickTranslateNotificationClosed,
        OpeningClosingClicked,
        Close,
        FormOpened,
        HardBlocked,
        NudgeDisplayed,
        RecordFeatureUsage,
        Replace,
        ReplaceNotPossible,
        ReplaceRequested,
        TargetLanguageChanged,
        TargetLanguageDropDownPressed,
        TooLongTextErrorAnonymousUser,
        TooLongTextErrorFreeUser,
        TooLongTextErrorProUser,
        Copy = CopiedResult,
        TextCopied = CopiedResult,
        FormClosed = Close,
        DeepLOpened = OpenInMainWindow,
        TranslationRequested = Started,
        TranslationFinished = Succeeded,
        TranslationError = Failed,
        TranslationCanceled = Cancelled,
    }

    /// <summary>
    /// XButtonClosed equals ByCrossButton (20), not UserClickedXButton (2); the aliases tie names
    /// to the By... values and not to the older User... values.
    /// </summary>
    public enum CloseType
    {
        Unspecified,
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
        LanguagesSwapped,
        InputCleared,
        TranslationSuperseded,
        InputDeleted,
        NewLinePressed,
        TranslateButtonClicked,
        LanguageDropdownClicked,
        ViewMoreClicked,
        CopyButtonClicked,
        ByCrossButton,
        ByFocusLost,
        ByShortcut,
        Sent,
        BySelect,
        ActivationButtonToggled,
        OpenSettings,
        DeepLAppOpened = ViewMoreClicked,
        TextCopied = CopyButtonClicked,
        TextReplaced = Sent,
        WindowLostFocus = ByFocusLost,
        ActivationShortcut = ByShortcut,
        XButtonClosed = ByCrossButton,
    }

    /// <summary>
    /// Unspecified (0) is the property default, while None (8) is a separate value;
    /// UsageLimitReached equals TranslationLimitReached (5).
    /// </summary>
    public enum Error
    {
        Unspecified,
        Generic,
        TextTooLong,
        InvoluntaryLogout,
        ConnectionError,
        TranslationLimitReached,
        NoTextSelected,
        UserCancelled,
        None,
        UsageLimitReached = TranslationLimitReached,
    }
    /// <summary>
    /// Keyboard aliases Shortcut (3), not KeyboardShortcut (1).
    /// </summary>
    public enum Trigger
    {
        Unspecified,
        KeyboardShortcut,
        MouseClick,
        Shortcut,
        ContextMenu,
        Mouse,
        Keyboard = Shortcut,
    }

    /// <summary>
    /// targetLanguage is not checked for null; optional values are set by an object initializer
    /// after this constructor runs.
    /// </summary>
    public QuickTranslateStatistic(Action userAction, CultureInfo targetLanguage, int sourceTextLength)
    {
        this.UserAction = userAction;
        this.TargetLanguage = targetLanguage;
        this.SourceTextLength = sourceTextLength;
    }

    public Action UserAction { get; }
    public CultureInfo TargetLanguage { get; }
    public int SourceTextLength { get; }
    /// <summary>
    /// Stays null unless an initializer sets it.
    /// </summary>
    public int? TargetTextLength { get; init; }
    public CultureInfo? NewTargetLanguage { get; init; }
    public CultureInfo? SourceLanguage { get; init; }
    /// <summary>
    /// The property's type is Error; the Action member with the same name is unrelated to it.
    /// </summary>
    public Error TranslationError { get; init; }
    public Trigger UserTrigger { get; init; }
    /// <summary>
    /// Starts as an empty string rather than null, and is null only when an initializer sets it to
    /// null.
    /// </summary>
    public string? SourceApp { get; init; } = string.Empty;
    public CloseType CloseReason { get; init; }
}
