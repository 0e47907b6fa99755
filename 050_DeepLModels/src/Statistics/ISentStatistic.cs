/*
 * One sent statistic: its destination, time, event name, optional event id, the JSON sent, the
 * page, and whether sending succeeded or failed.
 */
namespace DeepL.Models.Statistics;

/// <summary>
/// An entry of the sent-statistics history.
/// </summary>
public interface ISentStatistic
{
    SendDestination Destination { get; }

    DateTimeOffset Timestamp { get; }

    int? EventId { get; }

    string EventName { get; }

    string Json { get; }

    string PageName { get; }

    SendResponse Response { get; }

    public enum SendDestination
    {
        Rpc,
        ClientEvent,
    }

    public enum SendResponse
    {
        Ok,
        Failed,
    }
}
