/*
 * Translates a quick-write domain statistic into the outgoing Windows analytics message by filling
 * fields on a WindowsStatistic that the caller supplies; nothing is returned. The user action
 * picks the event id. A QuickWriteData payload is then always attached, carrying the source app,
 * detected language, text length, style, trigger, error and close reason. Each enum is mapped
 * member by member through a switch expression. Any value not listed falls back to the target's
 * None member, so a domain member added later is reported as None until it is added here.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;
using ActionType = DeepL.Models.Statistics.Domain.MiniDeepLQuickWriteStatistic.Action;
using EventIDType = DeepL.Pb.Analytics.Windows.EventID;

namespace DeepL.Rpc.Statistics.Mappers;

/// <summary>
/// Holds no fields, so one instance can map any number of statistics, and each call writes only
/// into the message passed to it.
/// </summary>
internal class MiniDeepLQuickWriteStatisticMapper : IStatisticMapper<MiniDeepLQuickWriteStatistic>
{
    /// <summary>
    /// Mutates statisticToSend in place rather than returning a new message. The event id is set
    /// first, and then QuickWriteData is replaced by a newly built object, which discards any
    /// payload already on that message.
    /// </summary>
    public void Apply(MiniDeepLQuickWriteStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        // The on-the-fly flow gets distinct ids for OnTheFly, SendToQuickWrite and the
        // SendWindowShow and SendWindowHide variants. An action missing from this list is sent as
        // EventID.None.
        statisticToSend.EventId = statisticToMap.UserAction switch
        {
            ActionType.Open => EventIDType.WdMiniDeeplQuickWriteShow,
            ActionType.Close => EventIDType.WdMiniDeeplQuickWriteClose,
            ActionType.TransferToDeepL => EventIDType.WdMiniDeeplQuickWriteMoveToMainWindow,
            ActionType.BackToMiniDeepLQuickWrite => EventIDType.WdMiniDeeplQuickWriteMoveFromMainWindow,
            ActionType.ClickInput => EventIDType.WdMiniDeeplQuickWriteInput,
            ActionType.ChooseStyle => EventIDType.WdMiniDeeplQuickWriteStyle,
            ActionType.OnTheFly => EventIDType.WdMiniDeeplQuickWriteOnFly,
            ActionType.SendToQuickWrite => EventIDType.WdMiniDeeplQuickWriteAcceptOnFly,
            ActionType.SendWindowShowToQuickWrite => EventIDType.WdMiniDeeplQuickWriteAcceptOnFlyShow,
            ActionType.SendWindowHideToQuickWrite => EventIDType.WdMiniDeeplQuickWriteAcceptOnFlyHide,
            ActionType.QuickTranslationSent => EventIDType.WdMiniDeeplQuickWriteToMiniTranslation,
            ActionType.Error => EventIDType.WdMiniDeeplQuickWriteError,
            ActionType.Retry => EventIDType.WdMiniDeeplQuickWriteRetry,
            ActionType.SendWindowHidden => EventIDType.WdMiniDeeplQuickWriteHiddenByWindow,
            ActionType.PopupLimitsReached => EventIDType.WdMiniDeeplQuickWriteFreemiumPopup,
            ActionType.PopupLimitsAccept => EventIDType.WdMiniDeeplQuickWriteFreemiumPopupAccept,
            ActionType.Copy => EventIDType.WdMiniDeeplQuickWriteCopy,
            _ => EventIDType.None
        };

        // Built for every action, so a Close event still carries Trigger and Error, mapped from
        // whatever the domain object holds. A null SourceLanguage gives an empty
        // DetectedSourceLanguage instead of null. The two length errors stay distinct: TooLongText
        // maps to TooLongInputText and TooLongTextMinus200 maps to TooLongInputTextMinus200.
        // FetchFromTranslationMemoryError is reported as FetchTranslationError, and the freemium
        // close types become FreeLimitReached and FreeLimitAccepted.
        statisticToSend.QuickWriteData = new QuickWriteData
        {
            SourceApplication = statisticToMap.SourceApp,
            DetectedSourceLanguage = statisticToMap.SourceLanguage?.Name ?? string.Empty,
            SourceTextCharacterCount = (uint)statisticToMap.SourceTextLength,
            WriteStyle = statisticToMap.WriteStyleName,
            Trigger = statisticToMap.UserTrigger switch
            {
                MiniDeepLQuickWriteStatistic.Trigger.Button => QuickWriteTrigger.Button,
                MiniDeepLQuickWriteStatistic.Trigger.Shortcut => QuickWriteTrigger.Shortcut,
                _ => QuickWriteTrigger.None
            },
            Error = statisticToMap.WriteError switch
            {
                MiniDeepLQuickWriteStatistic.Error.TooLongText => QuickWriteError.TooLongInputText,
                MiniDeepLQuickWriteStatistic.Error.TooLongTextMinus200 => QuickWriteError.TooLongInputTextMinus200,
                MiniDeepLQuickWriteStatistic.Error.SendTextToMainWindowError => QuickWriteError.SendTextToMainWindowError,
                MiniDeepLQuickWriteStatistic.Error.FetchFromTranslationMemoryError => QuickWriteError.FetchTranslationError,
                MiniDeepLQuickWriteStatistic.Error.BackendError => QuickWriteError.BackendError,
                MiniDeepLQuickWriteStatistic.Error.UnexpectedError => QuickWriteError.UnexpectedError,
                _ => QuickWriteError.None,
            },
            CloseReason = statisticToMap.CloseReason switch
            {
                MiniDeepLQuickWriteStatistic.CloseType.Error => QuickWriteCloseReason.Error,
                MiniDeepLQuickWriteStatistic.CloseType.WindowExpired => QuickWriteCloseReason.WindowExpired,
                MiniDeepLQuickWriteStatistic.CloseType.MainWindowClosed => QuickWriteCloseReason.MainWindowClosed,
                MiniDeepLQuickWriteStatistic.CloseType.UserClosed => QuickWriteCloseReason.UserClosed,
                MiniDeepLQuickWriteStatistic.CloseType.FreemiumLimitReached => QuickWriteCloseReason.FreeLimitReached,
                MiniDeepLQuickWriteStatistic.CloseType.FreemiumPopupAccepted => QuickWriteCloseReason.FreeLimitAccepted,
                MiniDeepLQuickWriteStatistic.CloseType.SendWindowHidden => QuickWriteCloseReason.SendWindowHidden,
                _ => QuickWriteCloseReason.None
            }
        };
    }
}
