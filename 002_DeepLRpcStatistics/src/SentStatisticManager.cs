/*
 * Keeps an in-memory log of statistics and client events that have been sent, each wrapped as an
 * ISentStatistic with its outcome, and pushes every new entry to subscribers. A SentStatistic is
 * built from a WindowsStatistic through the injected factory, and a SentClientEvent from raw
 * strings. Both go through Publish, which under one lock appends the entry, passes the list to a
 * retention helper keyed by destination with a limit of 100, and emits the entry on the subject.
 * Readers get either a copy of the list or the observable.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DeepL.Models.Statistics;
using DeepL.Pb.Analytics.Windows;
using DeepL.Utilities;
using DeepL.Utilities.DI;
using Newtonsoft.Json;

namespace DeepL.Rpc.Statistics;

/// <summary>
/// Snapshot of a WindowsStatistic sent over RPC. It stores the event id both as its integer and as
/// its enum name, the page id by name, and the whole message as indented JSON without null members.
/// </summary>
internal class SentStatistic : ISentStatistic {
    private static readonly JsonSerializerSettings jsonSerializerSettings = new() {
        Formatting       = Formatting.Indented,
        NullValueHandling = NullValueHandling.Ignore,
    };

    public ISentStatistic.SendDestination Destination => ISentStatistic.SendDestination.Rpc;
    public DateTimeOffset                 Timestamp   { get; }
    public int?                           EventId     { get; }
    public string                         EventName   { get; }
    public string                         Json        { get; }
    public string                         PageName    { get; }
    public ISentStatistic.SendResponse    Response    { get; }

    [SuppressMessage( "ReSharper", "InconsistentNaming" )]
    public SentStatistic( WindowsStatistic                           statistic,
                          ISentStatistic.SendResponse                sendResponse,
                          IDateTimeOffsetSource                       dateTimeSource) {
        EventId     = (int) statistic.EventId;
        EventName   = statistic.EventId.ToString();
        Json        = JsonConvert.SerializeObject( statistic, jsonSerializerSettings );
        Response    = sendResponse;
        // Timestamp is the moment this record was built, not the moment the statistic occurred.
        Timestamp   = dateTimeSource.UtcNow;
        PageName    = statistic.PageId.ToString();
    }
}

/// <summary>
/// Record of a client event. It has no numeric event id and keeps the URL in PageName.
/// </summary>
internal sealed class SentClientEvent( string                     eventName,
                                       string                     url,
                                       string                     json,
                                       ISentStatistic.SendResponse response,
                                       DateTimeOffset              timestamp) : ISentStatistic {
    public ISentStatistic.SendDestination Destination => ISentStatistic.SendDestination.ClientEvent;
    public DateTimeOffset                 Timestamp   { get; } = timestamp;
    public int?                           EventId     => null;
    public string                         EventName   { get; } = eventName;
    public string                         Json        { get; } = json;
    public string                         PageName    { get; } = url;
    public ISentStatistic.SendResponse    Response    { get; } = response;
}

internal class SentStatisticManager(
        Func<WindowsStatistic, ISentStatistic.SendResponse, SentStatistic> sentStatisticFactory,
        IDateTimeOffsetSource                                             dateTimeSource)
    : ISentStatisticPublisher, ISentStatisticListener, IContainerInstance {
    public IObservable<ISentStatistic> ObserveSentStatistics => sentStatisticSubject.AsObservable();

    public IEnumerable<ISentStatistic> SentStatistics {
        get {
            lock ( sentLock ) {
                // Returns a copy taken under the lock, so callers can enumerate it while Publish
                // keeps adding and trimming.
                return new List<ISentStatistic>( sentStatistics );
            }
        }
    }

    public int MaxSentStatisticsPerDestination => 100;

    private readonly Subject<ISentStatistic> sentStatisticSubject = new();
    private readonly IList<ISentStatistic>   sentStatistics       = [];
    private readonly object                  sentLock             = new();

    public void CreateAndPublishSentStatistic( WindowsStatistic statistic,
                                               bool             wasSentSuccessful ) {
        // The factory call is deferred into Publish, so creating the entry, and any failure it
        // raises, falls under the same lock and the same ObjectDisposedException handling.
        Publish( () => sentStatisticFactory( statistic, ToResponse( wasSentSuccessful ) ) );
    }

    public void CreateAndPublishSentClientEvent( string eventName,
                                                 string url,
                                                 string json,
                                                 bool   wasSentSuccessful ) {
        Publish( () => new SentClientEvent( eventName, url, json, ToResponse( wasSentSuccessful ),
                                        dateTimeSource.UtcNow ) );
    }

    private static ISentStatistic.SendResponse ToResponse( bool wasSentSuccessful )
        => wasSentSuccessful ? ISentStatistic.SendResponse.Ok : ISentStatistic.SendResponse.Failed;

    private void Publish( Func<ISentStatistic> createSentStatistic ) {
        lock ( sentLock ) {
            // If the subject has been disposed, OnNext throws ObjectDisposedException, which is
            // swallowed; the entry stays in the list.
            try {
                var sentStatisticToPublish = createSentStatistic();
                sentStatistics.Add( sentStatisticToPublish );
                SentStatisticRetention.RemoveOldestBeyondLimit(
                    sentStatistics,
                    sent => sent.Destination,
                    MaxSentStatisticsPerDestination );
                // Subscribers are notified while the lock is still held. A subscriber that reads
                // SentStatistics on the same thread re-enters the lock, since Monitor is
                // reentrant, and sees the new entry.
                sentStatisticSubject.OnNext( sentStatisticToPublish );
            }
            catch (ObjectDisposedException) { /* we are closing */ }
        }
    }
}
