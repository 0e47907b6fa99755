using DeepL.Utilities.Logging;
using Grpc.Core;
using Polly.CircuitBreaker;

namespace DeepL.Rpc.Statistics.Resilience;

/// <summary>
/// One push of a statistic through the retry policy, turned into what the buffer does next.
/// </summary>
internal static class StatisticPush
{
    /// <summary>
    /// Returns Ok after a completed push, WaitAndQueueAgain while the circuit is open and QueueAgain
    /// for other failures; failures are logged with <paramref name="failureSeverity"/>. Cancellation
    /// is rethrown. <paramref name="onResult"/> is told once per call whether the push got through,
    /// cancelled and open-circuit attempts included.
    /// </summary>
    public static async Task<StatisticBufferDequeResult> PushWithRetryAsync(IPushStatisticRetryPolicy retryPolicy,
                                                                           Func<Task> push,
                                                                           ILogger logger,
                                                                           Severity failureSeverity,
                                                                           Action<bool> onResult,
                                                                           CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var isSuccess = false;

        try
        {
            // Each retry calls push again, so every attempt gets a fresh deadline.
            await retryPolicy.ExecuteAsync(push);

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
            logger.Log(failureSeverity, ex, "SendStatistic failed with {StatusCode}", ex.StatusCode);
        }
        catch (BrokenCircuitException)
        {
            logger.Log(failureSeverity, "Send Statistic delayed due to open circuit breaker");

            return StatisticBufferDequeResult.WaitAndQueueAgain;
        }
        catch (Exception ex)
        {
            logger.Log(failureSeverity, ex, "Send Statistic failed");
        }
        finally
        {
            onResult(isSuccess);
        }

        return StatisticBufferDequeResult.QueueAgain;
    }
}
