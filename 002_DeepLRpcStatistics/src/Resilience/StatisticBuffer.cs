/*
 * Buffers statistics in a bounded queue and hands them one at a time to a receiver on a dedicated
 * thread with below-normal priority. The receiver's result decides whether an item is queued
 * again. Flush stops intake, lets the consumer drain for up to five seconds and then cancels it.
 * Dispose flushes before releasing the scheduler, the collection and the token source.
 */
using System.Collections.Concurrent;
using System.Reactive.Concurrency;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;

namespace DeepL.Rpc.Statistics.Resilience;

internal sealed class StatisticBuffer<TItem> : IStatisticBuffer<TItem>, IDisposable
{
    private static readonly TimeSpan statisticSendInterval = TimeSpan.FromMilliseconds(500);
    private static readonly TimeSpan longWaitDuration = TimeSpan.FromSeconds(30);

    private readonly IStatisticBufferReceiver<TItem> statisticReceiver;
    private readonly ILogger logger;
    private readonly IScheduler scheduler;
    /// <summary>
    /// BlockingCollection's default store is a ConcurrentQueue, so Take removes the oldest item and
    /// re-added items go to the back.
    /// </summary>
    private readonly BlockingCollection<TItem> buffer = new();
    private readonly CancellationTokenSource statisticProcessingCancellationTokenSource = new();
    private readonly ManualResetEvent processingFinishedEvent = new(false);

    /// <summary>
    /// Once true, receiver results are ignored and the pause between sends is skipped, so the
    /// remaining items drain as fast as the receiver allows.
    /// </summary>
    private bool isFlushing;

    internal int BufferSize => this.buffer.Count;

    internal int MaxBufferSize { get; set; } = 200;

    public StatisticBuffer(
        IStatisticBufferReceiver<TItem> statisticReceiver,
        ICreateSchedulerWithDedicatedThread schedulerFactory,
        ILogger logger)
    {
        this.statisticReceiver = statisticReceiver;
        this.logger = logger;
        this.scheduler = schedulerFactory.CreateSchedulerWithDedicatedThread(
            threadPriority: ThreadPriority.BelowNormal);
        this.scheduler.ScheduleAsync(this.ProcessStatisticsAsync);
    }

    public void Queue(TItem statistic)
    {
        try
        {
            this.buffer.Add(statistic);
            // Drops the oldest items until the count is back within the limit; with the default of
            // 200, adding a 201st item removes exactly one. After CompleteAdding, Add throws and
            // the item is only logged.
            while (this.BufferSize > this.MaxBufferSize)
            {
                this.buffer.Take(this.statisticProcessingCancellationTokenSource.Token);
            }
        }
        catch (Exception ex)
        {
            this.logger.Warning("Could not buffer statistic: {Exception}", ex);
        }
    }

    private async Task ProcessStatisticsAsync()
    {
        this.logger.Info("Start statistic processing");

        try
        {
            var cancellationToken = this.statisticProcessingCancellationTokenSource.Token;
            // Blocks while the collection is empty, and ends after CompleteAdding once every item
            // has been taken.
            foreach (var statistic in this.buffer.GetConsumingEnumerable())
            {
                cancellationToken.ThrowIfCancellationRequested();

                // The receiver call itself can't be cancelled. Cancellation is checked before and
                // after it, so after Flush cancels, that result is discarded and the loop stops.
                var result = await this.statisticReceiver.OnStatisticBufferDequeueAsync(
                                 statistic,
                                 CancellationToken.None);
                cancellationToken.ThrowIfCancellationRequested();

                if (this.isFlushing == false)
                {
                    if (result == StatisticBufferDequeResult.QueueAgain)
                    {
                        this.buffer.Add(statistic, cancellationToken);
                    }

                    if (result == StatisticBufferDequeResult.WaitAndQueueAgain)
                    {
                        // Holds up the whole loop for 30 seconds, then moves the item to the back.
                        await Task.Delay(longWaitDuration, cancellationToken);
                        this.buffer.Add(statistic, cancellationToken);
                    }

                    await Task.Delay(statisticSendInterval, cancellationToken);
                }
            }

            this.logger.Info("Statistic processing finished");
        }
        catch (OperationCanceledException)
        {
            this.logger.Info("Statistic processing cancelled");
        }
        catch (InvalidOperationException ex)
        {
            // Adding after Flush has called CompleteAdding throws InvalidOperationException, which
            // ends processing here at Info level.
            this.logger.Info("Exception in statistic processing: {Exception}", ex);
        }
        catch (Exception ex)
        {
            this.logger.Error("Exception in statistic processing: {Exception}", ex);
        }
        finally
        {
            // Always signals, however the loop ends, so Flush never waits longer than its timeout.
            this.processingFinishedEvent.Set();
        }
    }

    private static readonly TimeSpan flushTimeout = TimeSpan.FromSeconds(5);

    public void Flush()
    {
        // A second call returns at once, including the call from Dispose after an explicit Flush.
        if (this.isFlushing)
        {
            return;
        }

        this.isFlushing = true;

        this.logger.Info("Flushing buffered statistics");
        this.buffer.CompleteAdding();

        // Waits at most five seconds; the cancel that follows stops a consumer that is still busy,
        // and unsent items stay in the buffer.
        this.processingFinishedEvent.WaitOne(flushTimeout);

        this.statisticProcessingCancellationTokenSource.Cancel();
    }

    public void Dispose()
    {
        this.Flush();

        (this.scheduler as IDisposable)?.Dispose();

        this.buffer.Dispose();
        this.statisticProcessingCancellationTokenSource.Dispose();
    }
}
