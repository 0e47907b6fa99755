/*
 * Sends statistics to the gRPC statistics service, either queued through a buffer or pushed at
 * once. Each statistic is enriched in place, converted to a WindowsStatistic and pushed through
 * the retry policy. The outcome is reported to the sent-statistic listener and mapped to a
 * StatisticBufferDequeResult, which tells the buffer whether to drop the item, retry it, or wait
 * and retry. Flush turns off retries before draining the buffer, and Dispose flushes before the
 * base client is disposed.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using DeepL.Models.Statistics;
using DeepL.Models.Routing;
using DeepL.Pb.Analytics.Windows;
using DeepL.Rpc.Statistics.Resilience;
using Polly.CircuitBreaker;
using static DeepL.Pb.Analytics.Windows.StatisticsService;
using Grpc.Core;

namespace DeepL.Rpc.Statistics;

internal sealed class StatisticSender : GrpcClientBase<StatisticsServiceClient>, IStatisticSender, IStatisticBufferReceiver
{
    private static readonly int statisticDeadlineSeconds = 10;
    private readonly IWindowsStatisticConverter windowsStatisticConverter;
    private readonly ISentStatisticListener sentStatisticListener;
    private readonly IMultiStatisticEnricher statisticEnricher;
    private readonly IPushStatisticRetryPolicy pushStatisticRetryPolicy;
    private readonly IStatisticBuffer statisticBuffer;

    public StatisticSender(
        IRouteConfiguration routeConfiguration,
        ISentStatisticListener sentStatisticListener,
        IWindowsStatisticConverter windowsStatisticConverter,
        IMultiStatisticEnricher statisticEnricher,
        IPushStatisticRetryPolicy pushStatisticRetryPolicy,
        Func<IStatisticBufferReceiver, IStatisticBuffer> statisticBufferFactory,
        IGrpcClientBaseContext context)
        : base(c => new StatisticsServiceClient(c), routeConfiguration.StatisticsUrl, context)
    {
        this.sentStatisticListener = sentStatisticListener;
        this.windowsStatisticConverter = windowsStatisticConverter;
        this.statisticEnricher = statisticEnricher;
        this.pushStatisticRetryPolicy = pushStatisticRetryPolicy;

        // The buffer receives this instance as its receiver and calls
        // OnStatisticBufferDequeueAsync for every queued statistic.
        this.statisticBuffer = statisticBufferFactory(this);

        // increase deadline, since statistics sending is more expensive than TranslationServiceClient.GetUpgradeInfo
        Timeout = TimeSpan.FromSeconds(statisticDeadlineSeconds);
    }

    /// <summary>
    /// Returns immediately. The actual send happens later, when the buffer dequeues the statistic.
    /// </summary>
    public void SendStatisticInBackground(Statistic statistic)
    {
        statisticBuffer.Queue(statistic);
    }

    /// <summary>
    /// Uses no cancellation token and bypasses the buffer. Failures are still swallowed and logged,
    /// so the returned task does not fault for RPC errors.
    /// </summary>
    public Task SendStatisticImmediatelyAsync(Statistic statistic)
    {
        return SendStatisticImplAsync(statistic, CancellationToken.None);
    }

    public Task<StatisticBufferDequeResult> OnStatisticBufferDequeueAsync(Statistic statistic,
        CancellationToken cancellationToken)
    {
        return SendStatisticImplAsync(statistic, cancellationToken);
    }

    /// <summary>
    /// Returns Ignore when enrichment or conversion produces nothing, and Ok after a push that did
    /// not throw. Returns WaitAndQueueAgain while the circuit breaker is open, and QueueAgain after
    /// an RPC or other failure. Cancellation is rethrown to the caller.
    /// </summary>
    private async Task<StatisticBufferDequeResult> SendStatisticImplAsync(Statistic statistic,
        CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var serializedStatistic = EnrichAndSerializeStatistic(statistic);
        // A statistic that cannot be converted is dropped for good rather than requeued, because
        // retrying would fail the same way.
        if (serializedStatistic == null)
        {
            return StatisticBufferDequeResult.Ignore;
        }

        var isSuccess = false;

        try
        {
            // The lambda creates a new push on each attempt, so every retry sends the same
            // converted statistic again.
            await pushStatisticRetryPolicy.ExecuteAsync(() => PushStatisticImpl(serializedStatistic, cancellationToken));

            isSuccess = true;

            return StatisticBufferDequeResult.Ok;
        }
        catch (OperationCanceledException)
        {
            // app is closing; silently cancel
            throw;
        }
        catch (RpcException ex)
        {
            Context.Logger.Warning("SendStatistic failed with {StatusCode}: {Exception}", ex.StatusCode, ex);
            // don't throw inside the catch clause, because this ruins the exception stack trace...
        }
        catch (BrokenCircuitException)
        {
            Context.Logger.Warning("Send Statistic delayed due to open circut breaker");

            // Asks the buffer to hold off before retrying, instead of requeuing right away while
            // the breaker rejects calls.
            return StatisticBufferDequeResult.WaitAndQueueAgain;
        }
        catch (Exception ex)
        {
            Context.Logger.Warning("Send Statistic failed: {Exception}", ex);
            // don't throw inside the catch clause, because this ruins the exception stack trace...
        }
        finally
        {
            // Runs on every path after conversion, including cancellation and an open breaker, so
            // those cases are also recorded as failed sends.
            RegisterSentStatistic(serializedStatistic, isSuccess);
        }

        // Reached only after the RPC or general catch blocks, which log without returning.
        return StatisticBufferDequeResult.QueueAgain;
    }

    private WindowsStatistic EnrichAndSerializeStatistic(Statistic statistic)
    {
        try
        {
            statisticEnricher.Enrich(statistic);

            var converted = windowsStatisticConverter.Convert(statistic);

            // An Undefined event id counts as unknown, just like a null conversion. Both are
            // logged as errors and produce null.
            if (converted == null || converted.EventId == EventID.Undefined)
            {
                Context.Logger.Error("Unknown Statistic {Statistic}", statistic.GetType().Name);

                return null;
            }

            return converted;
        }
        catch (Exception ex)
        {
            Context.Logger.Error("Create Statistic failed: {Exception}", ex);
        }

        return null;
    }

    private async Task PushStatisticImpl(WindowsStatistic statistic, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        // Each call gets a fresh deadline from GetDeadline, based on the 10-second Timeout set in
        // the constructor, plus the shared call metadata.
        var response = await Client.PushAsync(statistic, Context.Metadata, GetDeadline(), cancellationToken);

        // A non-Ok response code is only logged and does not throw, so the caller still returns Ok
        // and marks the statistic as sent successfully.
        if (response.Code != ResponseCode.Ok)
        {
            Context.Logger.Warning("SendStatistic returned {Code}: {Message}", response.Code,
                response.InvalidMessageDetails);
        }
        else
        {
            Context.Logger.Debug("SendStatistic returned successfully");
        }
    }

    /// <summary>
    /// Listener failures are logged and swallowed so they cannot replace the send result or an
    /// exception already in flight.
    /// </summary>
    private void RegisterSentStatistic(WindowsStatistic statistic, bool isSuccess)
    {
        try
        {
            sentStatisticListener.CreateAndPublishSentStatistic(statistic, isSuccess);
        }
        catch (Exception ex)
        {
            Context.Logger.Warning("AddSentStatistic failed: {Exception}", ex);
            // don't throw inside the catch clause, because this ruins the exception stack trace...
        }
    }

    public void Flush()
    {
        // don't retry subsequent RPCs (due to BufferingTimeout) until 'Disposed' is set to true any for the subsequent 'Dispose' call
        pushStatisticRetryPolicy.SkipPolicy = true;
        
        // With SkipPolicy set, statistics still in the buffer are each tried without the retry
        // policy while draining.
        statisticBuffer.Flush();
    }

    /// <summary>
    /// Flush runs first so buffered statistics go out while the gRPC client is still usable. The
    /// finally block disposes the base even if flushing throws.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        try
        {
            Flush();
        }
        finally
        {
            base.Dispose(disposing);
        }
    }
}
