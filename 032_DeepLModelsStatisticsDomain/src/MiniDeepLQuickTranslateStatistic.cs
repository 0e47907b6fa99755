using System;
using DeepL.Models.Statistics;
using System.Globalization;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// This statistic is raised/set when the Quick Translate window is opened/closed, etc.
/// </summary>
public class MiniDeepLQuickTranslateStatistic : Statistic
{
    /// <summary>
    /// The chosen action to open site (if the site will be opened as a result).
    /// </summary>
    public Action UserAction { get; }

    /// <summary>
    /// Empty rather than null when no source app is set.
    /// </summary>
    public string SourceApp { get; init; } = string.Empty;

    /// <summary>
    /// Null when the constructor without a target language is used.
    /// </summary>
    public CultureInfo TargetLanguage { get; }
    /// <summary>
    /// Represents the language code of the target language for this particular set of events.
    /// The change target language events can cause multiple statistics with different target languages being emitted.
    /// For that reason we can’t rely on looking for the last similar statistic because that could result in loss of data.
    /// </summary>

    public CultureInfo NewTargetLanguage { get; init; }

    /// <summary>
    /// Always set by the constructor, so zero means empty source text.
    /// </summary>
    public int SourceTextLength { get; }

    /// <summary>
    /// The length of the translated text.
    /// </summary>
    public int? TargetTextLength { get; init; }

    /// <summary>
    /// Represents the current desired source language. It can be a specific language or Detect.
    /// </summary>
    public CultureInfo SourceLanguage { get; init; }

    /// <summary>
    /// Represents the currently displayed error message, if any.
    /// </summary>
    public Error TranslationError { get; init; }

    /// <summary>
    /// Represents the user trigger for his action.
    /// MouseClick represents the user clicking on the translate button.
    /// Keyboard represents keyboard shortcuts to run or cancel the translation. 
    /// </summary>
    public Trigger UserTrigger { get; init; }

    /// <summary>
    /// Represents how the user closed the window in the context of this action.
    /// </summary>
    public CloseType CloseReason { get; init; }

    /// <summary>
    /// For events tied to a target language, such as translation results.
    /// </summary>
    public MiniDeepLQuickTranslateStatistic(Action userAction, CultureInfo targetLanguage, int sourceTextLength)
    {
        UserAction = userAction;
        TargetLanguage = targetLanguage;
        SourceTextLength = sourceTextLength;
    }

    /// <summary>
    /// For events with no target language; TargetLanguage stays null.
    /// </summary>
    public MiniDeepLQuickTranslateStatistic(Action userAction, int sourceTextLength)
    {
        UserAction = userAction;
        SourceTextLength = sourceTextLength;
    }

    public enum Action
    {
        NudgeShown,
        CopyText,
        ReplaceTextStarted,
        ReplaceTextSuccessful,
        ReplaceTextFailed,
        OpenTargetLanguageSelector,
        /// <summary>
        /// Each change gives its own event with NewTargetLanguage, so a series of changes can emit
        /// several statistics.
        /// </summary>
        ChangeTargetLanguage,
        EditInApp,
        TranslationStarted,
        TranslationSuccessful,
        TranslationCancelled,
        TranslationFailed,
        AnonymousUserLimitReached,
        FreeUserLimitReached,
        ProUserLimitReached,
        HardBlock,
        CloseWindow,
        InvoluntaryLogoutMessageShown,
        QuickTranslateShortcut,
        QuickTranslateShortcutDistanceBased,
        QuickTranslateCopyTwice,
        QuickTranslateCopyTwiceDistanceBased,
        QuickTranslateHoverCopy,
        QuickTranslateHoverCopyDistanceBased,
        QuickTranslateHoverShortcut,
        QuickTranslateHoverShortcutDistanceBased,
        QuickTranslateFromHoverSpellExplanation,
        QuickTranslateContextMenu,
        QuickTranslateContextMenuDistanceBased,
        QuickTranslateSourceLanguageChanged,
        QuickTranslateTargetLanguageChanged,
        QuickTranslateFromImageShortcut,
        QuickTranslateImageCopyTwice,
        QuickTranslateImageCopyOnce,
        ClosingTimeoutExceeded,
        ExceedsMaxChars,
    }

    /// <summary>
    /// Unspecified is the default for events that do not close the window.
    /// </summary>
    public enum CloseType
    {
        Unspecified,
        TextReplaced,
        HardBlocked,
        SignUpOpened,
        TryProOpened,
        LoginOpened,
        TextCopied,
        AppOpened,
        CloseButton,
        ClickOutside,
        NewExplicitTrigger,
        KeyboardShortcut,
        CursorMoved,
        TimeoutCursorDidntMove,
        DocumentMode,
    }

    /// <summary>
    /// Unspecified is the default when no error is shown.
    /// </summary>
    public enum Error
    {
        Unspecified,
        Generic,
        TextTooLong,
        InvoluntaryLogout,
        UsageLimitReached,
        Unhandled,
        Network,
        LineLengthExceedsLimit,
        DocumentTranslateApi,
        Translate,
        Copy,
    }

    /// <summary>
    /// MouseClick is the translate button; KeyboardShortcut covers shortcuts that run or cancel.
    /// </summary>
    public enum Trigger
    {
        Unspecified,
        KeyboardShortcut,
        MouseClick,
        Context,
        LanguageDropdown,
    }
}
