using DeepL.Models.Statistics;
using System;
using System.Globalization;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// This statistic is raised/set when the Quick Write window is opened/closed, etc.
/// </summary>
public class MiniDeepLQuickWriteStatistic : Statistic
{
    #region Values and Properties

    /// <summary>
    /// The chosen action to open site (if the site will be opened as a result).
    /// </summary>
    public Action UserAction { get; }

    /// <summary>
    /// Defaults to empty rather than null.
    /// </summary>
    public string SourceApp { get; init; } = string.Empty;
    /// <summary>
    /// Defaults to empty when no write style is chosen.
    /// </summary>
    public string WriteStyleName { get; init; } = string.Empty;
    public int SourceTextLength { get; }

    /// <summary>
    /// Represents the current source language. Can only be a specific one.
    /// </summary>
    public CultureInfo SourceLanguage { get; init; }

    /// <summary>
    /// Represents the currently displayed error message, if any.
    /// </summary>
    public Error WriteError { get; init; }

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

    #endregion

    #region Constructor

    /// <summary>
    /// Any source text length is stored unchecked; the other fields are set by initializers.
    /// </summary>
    public MiniDeepLQuickWriteStatistic(Action userAction, int sourceTextLength)
    {
        SourceTextLength = sourceTextLength;
        UserAction = userAction;
    }

    #endregion
    #region Action, Error and Trigger Enumerations

    public enum Action
    {
        HardBlock,
        /// <summary>
        /// Rewrite start, cancel, success and failure are tracked as separate events.
        /// </summary>
        RewriteStarted,
        RewriteCancelled,
        RewriteSuccessful,
        RewriteFailed,
        EditInApp,
        CopyText,
        CloseWindow,
        StyleSelectionOpened,
        ResetStyle,
        ApplyStyle,
        ReplaceTextStarted,
        ReplaceTextSuccessful,
        ReplaceTextFailed,
        ProUserLimitReached,
        AnonymousUserLimitReached,
        FreeUserLimitReached,
        InvoluntaryLogoutMessageShown,
        Open,
        Close,
        TransferToDeepL,
        BackToMiniDeepLQuickWrite,
        ClickInput,
        ChooseStyle,
        OnTheFly,
        SendToQuickWrite,
        SendWindowShowToQuickWrite,
        SendWindowHideToQuickWrite,
        QuickTranslationSent,
        Error,
        Retry,
        SendWindowHidden,
        PopupLimitsReached,
        PopupLimitsAccept,
        Copy,
    }
    
    /// <summary>
    /// Unspecified is the default value when no error is shown.
    /// </summary>
    public enum Error
    {
        Unspecified,
        TechnicalError,
        CharacterLimitReached,
        LanguageNotSupported,
        InvoluntaryLogout,
        UsageLimitReached,
        TooLongText,
        TooLongTextMinus200,
        SendTextToMainWindowError,
        FetchFromTranslationMemoryError,
        BackendError,
        UnexpectedError,
    }

    public enum Trigger
    {
        Unspecified,
        KeyboardShortcut,
        MouseClick,
        Button,
        Shortcut,
    }

    /// <summary>
    /// Unspecified is the default for events that do not close the window.
    /// </summary>
    public enum CloseType
    {
        Unspecified,
        HardBlocked,
        TextReplaced,
        TextCopied,
        TryProOpened,
        LoginOpened,
        AppOpened,
        Error,
        WindowExpired,
        MainWindowClosed,
        UserClosed,
        FreemiumLimitReached,
        FreemiumPopupAccepted,
        SendWindowHidden,
    }

    #endregion
}
