/*
 * Turns a shortcut-triggered statistic into a WindowsStatistic: the usage picks the event ID, and
 * the source app, blocked flag and default-shortcut flag go into ShortcutData.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics.Mappers;

public class ShortcutTriggeredStatisticMapper : IStatisticMapper<ShortcutTriggeredStatistic>
{
	public void Apply(ShortcutTriggeredStatistic statisticToMap, WindowsStatistic statisticToSend)
	{
        // Any usage outside the four listed becomes EventID.None. ShortcutData below is still
        // filled, so such a message carries shortcut details with no event.
        statisticToSend.EventId = statisticToMap.UsedFrom switch
        {
            ShortcutTriggeredStatistic.Usage.SelectionTranslate => EventID.ShortcutSelectionTranslate,
            ShortcutTriggeredStatistic.Usage.ScreenTranslate => EventID.ShortcutCaptureTranslate,
            ShortcutTriggeredStatistic.Usage.InputTranslate => EventID.ShortcutInputTranslate,
            ShortcutTriggeredStatistic.Usage.ClipboardTranslateOnOff => EventID.ClipboardMonitoringToggled,
            _ => EventID.None
        };
        statisticToSend.ShortcutData = new ShortcutData
        {
            SourceApplication = statisticToMap.SourceAppName,
            WasBlocked = statisticToMap.IsBlocked,
            IsDefaultShortcut = statisticToMap.IsDefaultShortcut,
        };
	}
}
