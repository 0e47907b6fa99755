/*
 * Maps an app-launch statistic to the WdOpenedEvent message. It records how the app was opened,
 * the process data and, when positive, the shortcut time.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;
using DeepL.Utilities.Extensions;

namespace DeepL.Rpc.Statistics.Mappers;

internal class OpenedStatisticMapper : IStatisticMapper<OpenedStatistic>
{
    public void Apply(OpenedStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        statisticToSend.EventId = EventID.WdOpenedEvent;

        // Launch modes not listed here map to OpenedEventFrom.None.
        var openedData = new OpenedData
        {
            From = statisticToMap.Mode switch
            {
                OpenMode.Normal => OpenedEventFrom.NormalLaunch,
                OpenMode.QuickTranslate => OpenedEventFrom.QuickTranslateLaunch,
                OpenMode.Startup => OpenedEventFrom.StartupLaunch,
                OpenMode.UpdateAvailableRestartButton => OpenedEventFrom.UpdateAvailableRestartButtonLaunch,
                OpenMode.ProcessUpdateRestart => OpenedEventFrom.ProcessUpdateRestartLaunch,
                OpenMode.OpenAfterUpdate => OpenedEventFrom.OpenAfterUpdateLaunch,
                OpenMode.ProcessTranslateAccess => OpenedEventFrom.ProcessTranslateAccessLaunch,
                OpenMode.MiniDeepLTranslationSent => OpenedEventFrom.MiniDeepLTranslationSentLaunch,
                _ => OpenedEventFrom.None,

            }
        };

        // The Process value is handed to the Apply extension from DeepL.Utilities.Extensions,
        // whose callback copies it onto openedData.Process.
        statisticToMap.Process.Apply(process => openedData.Process = process);

        // A zero or negative duration leaves ShortcutTime unset.
        if (statisticToMap.ShortcutTime > TimeSpan.Zero)
        {
            // Convert.ToInt32 rounds the double to the nearest integer, with halves going to even.
            // For example, 1.2345 s gives 1234.5 ms and stores 1234. A duration beyond int range
            // throws OverflowException.
            openedData.ShortcutTime = Convert.ToInt32(statisticToMap.ShortcutTime.TotalMilliseconds);
        }

        // The payload is assigned only after the optional fields are filled in.
        statisticToSend.OpenedData = openedData;
    }
}
