/*
 * Holds statistics in a bounded first-in, first-out queue and hands them one at a time to a
 * receiver, on a dedicated thread with below-normal priority. The receiver's result decides
 * whether each item is dropped, queued again at once or queued again after a long wait. Queue is
 * the producer and ProcessStatisticsAsync the only consumer. Flush ends consumption by completing
 * the queue, waiting briefly and then cancelling; Dispose calls Flush before it releases the
 * scheduler, the queue and the token source.
 */
using System.Collections.Concurrent;
using System.Reactive.Concurrency;
using DeepL.Models.Statistics;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;

namespace DeepL.Rpc.Statistics.Resilience;

internal sealed class StatisticBuffer : IStatisticBuffer, IDisposable
{
    private static readonly TimeSpan statisticSendInterval = TimeSpan.FromMilliseconds(500);
    private static readonly TimeSpan longWaitDuration = TimeSpan.FromSeconds(30);
    private static readonly TimeSpan flushTimeout = TimeSpan.FromSeconds(5);
    private readonly BlockingCollection<Statistic> buffer = new();

    private readonly ILogger logger;
    private readonly IStatisticBufferReceiver statisticReceiver;
    private readonly IScheduler scheduler;
    private readonly CancellationTokenSource statisticProcessingCancellationTokenSource = new();
    private readonly ManualResetEvent processingFinishedEvent = new(false);
    private bool isFlushing;

    internal int BufferSize => buffer.Count;
    internal int MaxBufferSize { get; set; } = 200;


    public StatisticBuffer(IStatisticBufferReceiver statisticReceiver, ICreateSchedulerWithDedicatedThread schedulerFactory, ILogger logger)
    {
        this.statisticReceiver = statisticReceiver;
        this.logger = logger;
        scheduler = schedulerFactory.CreateSchedulerWithDedicatedThread(ThreadPriority.BelowNormal, true);
        // The consumer loop is started once, here. It runs until the queue is completed and empty,
        // or until the token is cancelled.
        scheduler.ScheduleAsync(ProcessStatisticsAsync);
    }

    public void Queue(Statistic statistic)
    {
        try
        {
            buffer.Add(statistic);
            // The oldest items are dropped until the count is back at MaxBufferSize. For example,
            // with 200 items queued, adding one makes 201, and one Take removes the oldest.
            while (BufferSize > MaxBufferSize)
            {
                buffer.Take(statisticProcessingCancellationTokenSource.Token);
            }
        }
        catch (Exception ex)
        {
            // After Flush has completed the queue, Add throws, so statistics queued after that are
            // only logged and never buffered.
            logger.Warning("Could not buffer statistic: {Exception}", ex);
        }
    }

    private async Task ProcessStatisticsAsync()
    {
        logger.Info("Start statistic processing");
        try
        {
            var cancellationToken = statisticProcessingCancellationTokenSource.Token;

            // ReSharper disable once MethodSupportsCancellation
            foreach (var statistic in buffer.GetConsumingEnumerable())
            {
                cancellationToken.ThrowIfCancellationRequested();

                // The send gets no token, so cancellation can only take effect between items,
                // through the checks before and after the send.
                var result = await statisticReceiver.OnStatisticBufferDequeueAsync(statistic, CancellationToken.None);

                cancellationToken.ThrowIfCancellationRequested();

                // While flushing, results are ignored and no delays run, so the remaining items
                // drain as fast as the receiver answers, within the five seconds Flush waits.
                if (!isFlushing)
                {
                    if (result == StatisticBufferDequeResult.QueueAgain)
                    {
                        buffer.Add(statistic, cancellationToken);
                    }

                    if (result == StatisticBufferDequeResult.WaitAndQueueAgain)
                    {
                        // This 30-second wait holds up the whole loop, not only this item.
                        await Task.Delay(longWaitDuration, cancellationToken);
                        buffer.Add(statistic, cancellationToken);
                    }

                    // Every item except an ignored one is followed by a 500 ms pause, so sends are
                    // spaced at least that far apart.
                    if (result != StatisticBufferDequeResult.Ignore)
                    {
                        await Task.Delay(statisticSendInterval, cancellationToken);
                    }
                }
            }

            logger.Info("Statistic processing finished");
        }
        catch (OperationCanceledException)
        {
            logger.Info("Statistic processing cancelled");
        }
        catch (InvalidOperationException ie)
        {
            // BlockingCollection throws this when it is used after CompleteAdding or after it has
            // been disposed.
            logger.Info("Exception in statistic processing: {Exception}", ie);
        }
        catch (Exception ex)
        {
            // Should never happen
            logger.Error("Exception in statistic processing: {Exception}", ex);
        }
        finally
        {
            // Lets Flush stop waiting, whichever way the loop ended.
            processingFinishedEvent.Set();
        }
    }

    public void Flush()
    {
        if (!isFlushing)
        {
            // Only the first call does anything; later calls, including the one from Dispose,
            // return at once.
            isFlushing = true;
            logger.Info("Flushing buffered statistics");
            buffer.CompleteAdding();
            // Waits at most five seconds for the loop to drain. If the loop is still running after
            // that, the cancel below stops it at its next check.
            processingFinishedEvent.WaitOne(flushTimeout);
            statisticProcessingCancellationTokenSource.Cancel();
        }
    }

    public void Dispose()
    {
        Flush();
        (scheduler as IDisposable)?.Dispose();
        buffer.Dispose();
        statisticProcessingCancellationTokenSource.Dispose();
    }
}
