/*
 * Keeps a rolling history of at most 100 sent statistics and pushes each new one to observers.
 * CreateAndPublishSentStatistic maps the success flag to a SendResponse and builds the record
 * through the injected factory. It then appends the record, trims the oldest entries and
 * publishes. Readers get a copy of the list taken under the same lock.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DeepL.Models.Statistics;
using DeepL.Pb.Analytics.Windows;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;

namespace DeepL.Rpc.Statistics;

internal class SentStatisticManager : ISentStatisticPublisher, ISentStatisticListener, IContainerInstance
{
    private readonly Subject<ISentStatistic> sentStatisticSubject = new Subject<ISentStatistic>();
    private readonly IList<ISentStatistic> sentStatistics = new List<ISentStatistic>();
    private readonly object sentLock = new object();

    public IObservable<ISentStatistic> ObserveSentStatistics => sentStatisticSubject.AsObservable();

    public IEnumerable<ISentStatistic> SentStatistics
    {
        get
        {
            lock (sentLock)
            {
                // The copy is made under the lock, so callers can enumerate it while new
                // statistics are being added.
                return new List<ISentStatistic>(sentStatistics);
            }
        }
    }

    public int MaxSentStatistics => 100;

    private readonly Func<WindowsStatistic, ISentStatistic.SendResponse, ISentStatistic> sentStatisticFactory;
    
    public SentStatisticManager(
        Func<WindowsStatistic, ISentStatistic.SendResponse, ISentStatistic> sentStatisticFactory)
    {
        this.sentStatisticFactory = sentStatisticFactory;
    }

    public void CreateAndPublishSentStatistic(WindowsStatistic statistic, bool wasSentSuccessful)
    {
        lock (sentLock)
        {
            try
            {
                var sendResponse = wasSentSuccessful
                    ? ISentStatistic.SendResponse.Ok
                    : ISentStatistic.SendResponse.Failed;
                
                var sentStatistic = sentStatisticFactory(statistic, sendResponse);

                sentStatistics.Add(sentStatistic);
                // Entries are removed from the front, where the oldest one sits. With 100 stored,
                // adding the 101st drops index 0 and leaves the newest 100.
                while (sentStatistics.Count > MaxSentStatistics)
                {
                    sentStatistics.RemoveAt(0);
                }

                // Publishing happens while the lock is still held, so observers receive events in
                // list order. An ObjectDisposedException, for example from OnNext on a disposed
                // subject, is swallowed, and the record stays in the list.
                sentStatisticSubject.OnNext(sentStatistic);
            }
            catch (ObjectDisposedException)
            {
                // no need to log
            }
        }
    }
}
