/*
 * Maps a browser-extension native message statistic onto the Windows analytics message under a
 * single fixed event id. The payload holds the message action, the extension version and the
 * source browser.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Pb.Analytics.Windows;
using MessageAction = DeepL.Models.Statistics.Domain.NativeMessageReceivedStatistic.Action;
using Browser = DeepL.Models.Statistics.Domain.NativeMessageReceivedStatistic.Browser;

namespace DeepL.Rpc.Statistics.Mappers;

internal sealed class NativeMessageReceivedStatisticMapper : IStatisticMapper<NativeMessageReceivedStatistic>
{
    public void Apply(NativeMessageReceivedStatistic statisticToMap, WindowsStatistic statisticToSend)
    {
        // Every native message uses this same event id, so the action in the payload is what
        // distinguishes them.
        statisticToSend.EventId = EventID.WdBrowserExtensionNativeMessage;

        // SourceBrowserExtensionVersion is copied as is. Unlisted actions map to None, but an
        // unlisted browser maps to Unknown rather than None.
        statisticToSend.BrowserExtensionNativeMessageData = new BrowserExtensionNativeMessageData
        {
            BrowserExtensionMessageAction = statisticToMap.MessageAction switch
            {
                MessageAction.StartApplication => NativeMessageAction.StartApplication,
                MessageAction.OpenPage => NativeMessageAction.OpenPage,
                _ => NativeMessageAction.None
            },
            SourceBrowserExtensionVersion = statisticToMap.BrowserVersion,
            SourceBrowser = statisticToMap.SourceBrowser switch
            {
                Browser.Chrome => NativeMessageSourceBrowser.Chrome,
                Browser.Firefox => NativeMessageSourceBrowser.Firefox,
                Browser.Edge => NativeMessageSourceBrowser.Edge,
                Browser.Safari => NativeMessageSourceBrowser.Safari,
                Browser.Opera => NativeMessageSourceBrowser.Opera,
                _ => NativeMessageSourceBrowser.Unknown
            }
        };
    }
}
