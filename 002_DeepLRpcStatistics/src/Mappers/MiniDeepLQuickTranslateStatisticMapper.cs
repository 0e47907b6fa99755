/*
 * Converts a quick-translate statistic into a Windows analytics message in one pass. The user
 * action picks the event ID, and a new QuickTranslateData is always attached with the error,
 * trigger, close reason, source app, languages and text lengths. Each enum is matched case by case
 * with a fallback, so a value with no listed case is reported as unknown or other instead of
 * failing. Missing languages fall back to empty text, and a missing target length falls back to
 * zero, so the payload is filled whatever the statistic carries.
 */
namespace DeepL.Rpc.Statistics.Mappers;

using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

internal sealed class MiniDeepLQuickTranslateStatisticMapper : IStatisticMapper<MiniDeepLQuickTranslateStatistic>
{
    /// <summary>
    /// Apply overwrites EventId and replaces QuickTranslateData on each call. Calling it twice on
    /// the same message keeps only the second statistic.
    /// </summary>
    public void Apply(MiniDeepLQuickTranslateStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        // Each trigger comes in a plain and a DistanceBased variant with separate IDs; for
        // example, QuickTranslateCopyTwiceDistanceBased has its own event rather than sharing the
        // CopyTwice one. Language changes and ClosingTimeoutExceeded share this switch with the
        // triggers.
        statisticToSend.EventId = statisticToMap.UserAction switch
        {
            MiniDeepLQuickTranslateStatistic.Action.QuickTranslateShortcut => EventID.WindowsTranslationTriggerQuickTranslateShortcut,
            MiniDeepLQuickTranslateStatistic.Action.QuickTranslateShortcutDistanceBased => EventID.WindowsTranslationTriggerQuickTranslateShortcutDistanceBased,
            MiniDeepLQuickTranslateStatistic.Action.QuickTranslateCopyTwice => EventID.WindowsTranslationTriggerQuickTranslateCopyTwice,
            MiniDeepLQuickTranslateStatistic.Action.QuickTranslateCopyTwiceDistanceBased => EventID.WindowsTranslationTriggerQuickTranslateCopyTwiceDistanceBased,
            MiniDeepLQuickTranslateStatistic.Action.QuickTranslateHoverCopy => EventID.WindowsTranslationTriggerQuickTranslateHoverCopy,
            MiniDeepLQuickTranslateStatistic.Action.QuickTranslateHoverCopyDistanceBased => EventID.WindowsTranslationTriggerQuickTranslateHoverCopyDistanceBased,
            MiniDeepLQuickTranslateStatistic.Action.QuickTranslateHoverShortcut => EventID.WindowsTranslationTriggerQuickTranslateHoverShortcut,
            MiniDeepLQuickTranslateStatistic.Action.QuickTranslateHoverShortcutDistanceBased => EventID.WindowsTranslationTriggerQuickTranslateHoverShortcutDistanceBased,
            MiniDeepLQuickTranslateStatistic.Action.QuickTranslateFromHoverSpellExplanation => EventID.WindowsTranslationTriggerQuickTranslateFromHoverSpellExplanation,
            MiniDeepLQuickTranslateStatistic.Action.QuickTranslateContextMenu => EventID.WindowsTranslationTriggerQuickTranslateContextMenu,
            MiniDeepLQuickTranslateStatistic.Action.QuickTranslateContextMenuDistanceBased => EventID.WindowsTranslationTriggerQuickTranslateContextMenuDistanceBased,
            MiniDeepLQuickTranslateStatistic.Action.QuickTranslateSourceLanguageChanged => EventID.WindowsTranslationQuickTranslateSourceLanguageChanged,
            MiniDeepLQuickTranslateStatistic.Action.QuickTranslateTargetLanguageChanged => EventID.WindowsTranslationQuickTranslateTargetLanguageChanged,
            MiniDeepLQuickTranslateStatistic.Action.QuickTranslateFromImageShortcut => EventID.WindowsTranslationTriggerQuickTranslateFromImageShortcut,
            MiniDeepLQuickTranslateStatistic.Action.QuickTranslateImageCopyTwice => EventID.WindowsTranslationTriggerQuickTranslateImageCopyTwice,
            MiniDeepLQuickTranslateStatistic.Action.QuickTranslateImageCopyOnce => EventID.WindowsTranslationTriggerQuickTranslateImageCopyOnce,
            MiniDeepLQuickTranslateStatistic.Action.ClosingTimeoutExceeded => EventID.WindowsTranslationQuickTranslateClosingTimeoutExceeded,
            _ => EventID.EventIdUnknown,
        };

        // All three enum fields are filled even when the event does not concern them. An error
        // outside the six listed becomes TranslationErrorUnknown, a trigger other than Context or
        // LanguageDropdown becomes OtherTrigger, and an unlisted close reason becomes
        // CloseUnknown. CloseButton is sent as ClosebuttonExplicit and DocumentMode as
        // CloseDocumentMode. Languages are sent by Name, and a null language becomes an empty
        // string. SourceTextLength is cast to uint with no fallback. A missing TargetTextLength is
        // sent as 0, so a statistic with source length 42 and no target length reports 42 and 0.
        statisticToSend.QuickTranslateData = new QuickTranslateData
        {
            Error = statisticToMap.TranslationError switch
            {
                MiniDeepLQuickTranslateStatistic.Error.Unhandled => QuickTranslateError.Unhandled,
                MiniDeepLQuickTranslateStatistic.Error.Network => QuickTranslateError.Network,
                MiniDeepLQuickTranslateStatistic.Error.LineLengthExceedsLimit => QuickTranslateError.LineLengthExceedsLimit,
                MiniDeepLQuickTranslateStatistic.Error.DocumentTranslateApi => QuickTranslateError.DocumentTranslateApi,
                MiniDeepLQuickTranslateStatistic.Error.Translate => QuickTranslateError.Translate,
                MiniDeepLQuickTranslateStatistic.Error.Copy => QuickTranslateError.Copy,
                _ => QuickTranslateError.TranslationErrorUnknown,
            },
            Trigger = statisticToMap.UserTrigger switch
            {
                MiniDeepLQuickTranslateStatistic.Trigger.Context => QuickTranslateTrigger.ContextTrigger,
                MiniDeepLQuickTranslateStatistic.Trigger.LanguageDropdown => QuickTranslateTrigger.LanguageDropdown,
                _ => QuickTranslateTrigger.OtherTrigger,
            },
            CloseType = statisticToMap.CloseReason switch
            {
                MiniDeepLQuickTranslateStatistic.CloseType.CloseButton => QuickTranslateCloseType.ClosebuttonExplicit,
                MiniDeepLQuickTranslateStatistic.CloseType.ClickOutside => QuickTranslateCloseType.ClickOutside,
                MiniDeepLQuickTranslateStatistic.CloseType.NewExplicitTrigger => QuickTranslateCloseType.NewExplicitTrigger,
                MiniDeepLQuickTranslateStatistic.CloseType.KeyboardShortcut => QuickTranslateCloseType.KeyboardShortcut,
                MiniDeepLQuickTranslateStatistic.CloseType.CursorMoved => QuickTranslateCloseType.CursorMoved,
                MiniDeepLQuickTranslateStatistic.CloseType.TimeoutCursorDidntMove => QuickTranslateCloseType.TimeoutCursorDidntMove,
                MiniDeepLQuickTranslateStatistic.CloseType.DocumentMode => QuickTranslateCloseType.CloseDocumentMode,
                _ => QuickTranslateCloseType.CloseUnknown,
            },
            SourceApplication = statisticToMap.SourceApp,
            DetectedSourceLanguage = statisticToMap.SourceLanguage?.Name ?? string.Empty,
            SelectedTargetLanguage = statisticToMap.TargetLanguage?.Name ?? string.Empty,
            NewSelectedTargetLanguage = statisticToMap.NewTargetLanguage?.Name ?? string.Empty,
            SourceTextCharacterCount = (uint)statisticToMap.SourceTextLength,
            TargetTextCharacterCount = (uint)(statisticToMap.TargetTextLength ?? 0),
        };
    }
}
