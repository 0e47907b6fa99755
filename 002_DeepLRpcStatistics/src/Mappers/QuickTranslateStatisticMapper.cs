/*
 * Converts a quick translate statistic into a Windows analytics message in one pass. The user
 * action chooses the event ID. A quick translate payload is then filled from the error, trigger,
 * close reason, source application, the three language names and the two text lengths. Each enum
 * translation is a switch whose discard arm supplies an unspecified or no-error value, so an
 * unknown enum value never throws here. Missing languages become empty strings, and a missing
 * target length becomes zero.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

/// <summary>
/// Has no fields and keeps no state between calls; all output goes into the WindowsStatistic passed
/// to Apply.
/// </summary>
internal class QuickTranslateStatisticMapper : IStatisticMapper<QuickTranslateStatistic>
{
    /// <summary>
    /// Changes statisticToSend in place and returns nothing. On every call, whatever the action, it
    /// overwrites EventId and replaces QuickTranslateData with a new instance, so no earlier
    /// payload values survive.
    /// </summary>
    public void Apply(
        QuickTranslateStatistic statisticToMap, 
        WindowsStatistic statisticToSend)
    {
        // The mapping is not one-to-one: ClosedByCrossButton and Close both give
        // WinQuickTranslateClosed. The event ID alone cannot tell them apart; only the payload's
        // CloseType may differ. Any action not listed becomes UnspecifiedEventId instead of
        // throwing, unlike the document translation mapper.
        statisticToSend.EventId = statisticToMap.UserAction switch
        {
            QuickTranslateStatistic.Action.Started
                => EventID.WinQuickTranslateStarted,
            QuickTranslateStatistic.Action.Succeeded
                => EventID.WinQuickTranslateSucceeded,
            QuickTranslateStatistic.Action.Failed
                => EventID.WinQuickTranslateFailed,
            QuickTranslateStatistic.Action.Cancelled
                => EventID.WinQuickTranslateCancelled,
            QuickTranslateStatistic.Action.ClosedByCrossButton
                => EventID.WinQuickTranslateClosed,
            QuickTranslateStatistic.Action.Close
                => EventID.WinQuickTranslateClosed,
            QuickTranslateStatistic.Action.ClosedByShortcut
                => EventID.WinQuickTranslateEscapeClicked,
            QuickTranslateStatistic.Action.CopiedResult
                => EventID.WinQuickTranslateCopiedResult,
            QuickTranslateStatistic.Action.PinnedWindow
                => EventID.WinQuickTranslatePinnedWindow,
            QuickTranslateStatistic.Action.UnpinnedWindow
                => EventID.WinQuickTranslateUnpinnedWindow,
            QuickTranslateStatistic.Action.OpenInMainWindow
                => EventID.WinQuickTranslateOpenMainWindow,
            QuickTranslateStatistic.Action.ClosedByFocusLost
                => EventID.WinQuickTranslateClosedNotFocus,
            QuickTranslateStatistic.Action.ClosedBySelect
                => EventID.WinQuickTranslateSelect,
            QuickTranslateStatistic.Action.ClosedByCloseWord
                => EventID.WinQuickTranslateCloseWord,
            QuickTranslateStatistic.Action.SelectionModeTriggered
                => EventID.WinQuickTranslateShortcutLaunchedSelectionMode,
            QuickTranslateStatistic.Action.HotkeyTriggered
                => EventID.WinQuickTranslateSelectionModeShortcutLaunched,
            QuickTranslateStatistic.Action.QuickTranslateEnabled
                => EventID.WinQuickTranslateEnabled,
            QuickTranslateStatistic.Action.QuickTranslateDisabled
                => EventID.WinQuickTranslateDisabled,
            QuickTranslateStatistic.Action.QuickTranslateSettingsOpened
                => EventID.WinQuickTranslateSettingsOpened,
            QuickTranslateStatistic.Action.QuickTranslateNotificationOpened
                => EventID.WinQuickTranslateNotificationOpened,
            QuickTranslateStatistic.Action.QuickTranslateNotificationClosed
                => EventID.WinQuickTranslateNotificationClosed,
            QuickTranslateStatistic.Action.OpeningClosingClicked
                => EventID.WinQuickTranslateOpeningClosingClicked,
            _ => EventID.UnspecifiedEventId,
        };

        // The payload is built for every action, and values outside the listed arms fall to
        // defaults: an unknown error becomes NoError, an unknown trigger becomes Unspecified, and
        // an unknown close reason becomes ReasonUnspecified. NewLinePressed is renamed
        // NewLineKeypress. A null SourceLanguage, TargetLanguage or NewTargetLanguage becomes an
        // empty string. A null TargetTextLength becomes 0 through GetValueOrDefault, while
        // SourceTextLength is cast directly. For example, a statistic with TargetLanguage and
        // TargetTextLength both null sends an empty SelectedTargetLanguage and a
        // TargetTextCharacterCount of 0.
        statisticToSend.QuickTranslateData = new QuickTranslateData
        {
            Error = statisticToMap.TranslationError switch
            {
                QuickTranslateStatistic.Error.ConnectionError
                    => QuickTranslateError.Connection,
                QuickTranslateStatistic.Error.TranslationLimitReached
                    => QuickTranslateError.LimitReached,
                QuickTranslateStatistic.Error.NoTextSelected
                    => QuickTranslateError.NoTextSelected,
                QuickTranslateStatistic.Error.UserCancelled
                    => QuickTranslateError.UserCancelled,
                _ => QuickTranslateError.NoError,
            },
            Trigger = statisticToMap.UserTrigger switch
            {
                QuickTranslateStatistic.Trigger.Shortcut
                    => QuickTranslateTrigger.Shortcut,
                QuickTranslateStatistic.Trigger.ContextMenu
                    => QuickTranslateTrigger.ContextMenu,
                _ => QuickTranslateTrigger.Unspecified,
            },
            CloseType = statisticToMap.CloseReason switch
            {
                QuickTranslateStatistic.CloseType.ByCrossButton
                    => QuickTranslateCloseType.ByCrossButton,
                QuickTranslateStatistic.CloseType.ByFocusLost
                    => QuickTranslateCloseType.ByFocusLost,
                QuickTranslateStatistic.CloseType.ByShortcut
                    => QuickTranslateCloseType.ByShortcut,
                QuickTranslateStatistic.CloseType.Sent
                    => QuickTranslateCloseType.Sent,
                QuickTranslateStatistic.CloseType.BySelect
                    => QuickTranslateCloseType.BySelect,
                QuickTranslateStatistic.CloseType.LanguagesSwapped
                    => QuickTranslateCloseType.LanguagesSwapped,
                QuickTranslateStatistic.CloseType.InputCleared
                    => QuickTranslateCloseType.InputCleared,
                QuickTranslateStatistic.CloseType.TranslationSuperseded
                    => QuickTranslateCloseType.TranslationSuperseded,
                QuickTranslateStatistic.CloseType.InputDeleted
                    => QuickTranslateCloseType.InputDeleted,
                QuickTranslateStatistic.CloseType.NewLinePressed
                    => QuickTranslateCloseType.NewLineKeypress,
                QuickTranslateStatistic.CloseType.TranslateButtonClicked
                    => QuickTranslateCloseType.TranslateButtonClicked,
                QuickTranslateStatistic.CloseType.LanguageDropdownClicked
                    => QuickTranslateCloseType.LanguageDropdownClicked,
                QuickTranslateStatistic.CloseType.ViewMoreClicked
                    => QuickTranslateCloseType.ViewMoreClicked,
                QuickTranslateStatistic.CloseType.CopyButtonClicked
                    => QuickTranslateCloseType.CopyButtonClicked,
                _ => QuickTranslateCloseType.ReasonUnspecified,
            },
            SourceApplication = statisticToMap.SourceApp,
            DetectedSourceLanguage = statisticToMap.SourceLanguage?.Name
                                  ?? string.Empty,
            SelectedTargetLanguage = statisticToMap.TargetLanguage?.Name
                                  ?? string.Empty,
            NewSelectedTargetLanguage = statisticToMap.NewTargetLanguage?.Name
                                      ?? string.Empty,
            SourceTextCharacterCount 
                = (uint)statisticToMap.SourceTextLength,
            TargetTextCharacterCount 
                = (uint)statisticToMap.TargetTextLength.GetValueOrDefault(),
        };
    }
}
