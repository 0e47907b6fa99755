/*
 * Maps an assistant statistic to a Windows event. The user action picks the event ID, and every
 * call also attaches FloatingIconData with the text length, source process, deactivation trigger
 * and chosen write style. Unknown enum values map to the Unset members instead of failing.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Models.Write;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

internal sealed class AssistantStatisticMapper : IStatisticMapper<AssistantStatistic>
{
    /// <inheritdoc />
    public void Apply(AssistantStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = statisticToMap.UserAction switch
        {
            AssistantStatistic.Action.RewriteFreetext => EventID.AssistantRewriteText,
            AssistantStatistic.Action.RewriteWindowClosed => EventID.AssistantWindowClosed,
            AssistantStatistic.Action.SelectWriteStyle => EventID.AssistantChangedWriteStyle,
            AssistantStatistic.Action.SettingsOpened => EventID.AssistantSettingsOpened,
            _ => EventID.Unset,
        };

        // A null write style becomes an empty string and a null position becomes 0. For example,
        // with no style selected the message sends WriteStyle "" and RecentlyUsedPosition 0.
        statisticToSend.FloatingIconData = new FloatingIconData
        {
            CharacterCount = (uint)statisticToMap.SourceTextLength,
            SourceApplication = statisticToMap.SourceProcessName,
            FloatingIconDeactivationTrigger = statisticToMap.AssistantDeactivationTrigger switch
            {
                AssistantStatistic.DeactivationTrigger.Asynchronous => FloatingIconDeactivationTrigger.Asynchronous,
                AssistantStatistic.DeactivationTrigger.Synchronous => FloatingIconDeactivationTrigger.Synchronous,
                _ => FloatingIconDeactivationTrigger.Unset,
            },
            WriteStyle = statisticToMap.SelectedWriteStyle?.ToValue() ?? string.Empty,
            RecentlyUsedPosition = (uint)(statisticToMap.WriteStylePosition ?? 0),
        };
    }
}
