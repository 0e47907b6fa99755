/*
 * A read-only record of one WindowsStatistic as it was sent. It holds the numeric and named event
 * id, the page name, an indented JSON dump, the send result and a UTC timestamp.
 */
using DeepL.Models.Statistics;
using DeepL.Pb.Analytics.Windows;
using DeepL.Utilities;
using Newtonsoft.Json;

namespace DeepL.Rpc.Statistics;

internal class SentStatistic : ISentStatistic
{
    /// <summary>
    /// One settings object is shared by all instances. Null properties are left out of the Json
    /// dump, and indentation keeps it readable.
    /// </summary>
    private static readonly JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings()
    {
        Formatting = Formatting.Indented,
        NullValueHandling = NullValueHandling.Ignore
    };

    public System.DateTimeOffset Timestamp { get; }

    public int EventId { get; }

    public string EventName { get; }

    public string Json { get; }

    public string PageName { get; }

    public ISentStatistic.SendResponse Response { get; }

    /// <summary>
    /// Every value is derived here and stored. Json is a finished string, so later changes to the
    /// statistic object do not change this record.
    /// </summary>
    public SentStatistic(WindowsStatistic statistic, ISentStatistic.SendResponse sendResponse, IDateTimeOffsetSource dateTimeSource)
    {
        EventId = (int)statistic.EventId;
        EventName = statistic.EventId.ToString();
        Json = JsonConvert.SerializeObject(statistic, jsonSerializerSettings);
        Response = sendResponse;
        // The timestamp comes from the injected source instead of reading the system clock
        // directly.
        Timestamp = dateTimeSource.UtcNow;
        PageName = statistic.PageId.ToString();
    }
}
