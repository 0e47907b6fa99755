/*
 * Sends each statistic push through a Polly pipeline in which a circuit breaker wraps a retry
 * policy, unless SkipPolicy is set; then the action runs once, directly. The pipeline is built on
 * the first call that does not skip it and is reused after that, so the breaker's state carries
 * across pushes.
 */
using Polly;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;

namespace DeepL.Rpc.Statistics.Resilience;

internal sealed class PushStatisticRetryPolicy : IPushStatisticRetryPolicy, IContainerInstance
{
    /// <summary>
    /// Polly takes this as the retry count, so a failing push runs once and is then retried up to
    /// five times.
    /// </summary>
    private static readonly int statisticSendMaxTries = 5;
    private readonly ILogger logger;

    private AsyncPolicy? sendStatisticRetryPolicy;

    // ReSharper disable once MemberCanBePrivate.Global
    internal Func<int, TimeSpan> RetrySleepDurationProvider { get; set; } =
        tryCount => TimeSpan.FromSeconds(Math.Pow(2, tryCount - 1));

    /// <summary>
    /// This is read only when the pipeline is built, so changing it after the first non-skipped
    /// ExecuteAsync has no effect.
    /// </summary>
    public TimeSpan CircutBreakerBreakDuration { get; internal set; } = TimeSpan.FromSeconds(30);
    public bool SkipPolicy { get; set; }

    /// <summary>
    ///     Creates a new instance of the PushStatisticRetryPolicy.
    /// </summary>
    /// <param name="logger">The logger.</param>
    public PushStatisticRetryPolicy(ILogger logger)
    {
        this.logger = logger;
    }

    public Task ExecuteAsync(Func<Task> pushAction)
    {
        if (SkipPolicy)
        {
            return pushAction();
        }

        sendStatisticRetryPolicy ??= CreateSendStatisticPolicy();
        return sendStatisticRetryPolicy.ExecuteAsync(pushAction);
    }

    /// <summary>
    /// The breaker is the outer policy, so it sees a failure only after every retry is used up.
    /// With a threshold of 1, that one failure opens the circuit for the break duration, and pushes
    /// during that time fail at once without running.
    /// </summary>
    private AsyncPolicy CreateSendStatisticPolicy() => CreateCircutBreakerPolicy()
        .WrapAsync(CreateRetryPolicy());

    private AsyncPolicy CreateCircutBreakerPolicy() => Policy.Handle<Exception>().CircuitBreakerAsync(
        1,
        CircutBreakerBreakDuration,
        (_, timeSpan) =>
            logger.Info($"Statistic sending suspended for {timeSpan.TotalSeconds} seconds"),
        () => logger.Info("Statistic sending reset."));

    /// <summary>
    /// Cancellations are not retried, but the breaker handles every exception, so a cancelled push
    /// still opens the circuit. The provider is asked for each wait when that retry happens; by
    /// default the waits are 1, 2, 4, 8 and 16 seconds.
    /// </summary>
    private AsyncPolicy CreateRetryPolicy() =>
        Policy.Handle<Exception>(ex => ex is not OperationCanceledException).WaitAndRetryAsync(
            statisticSendMaxTries,
            (tryCount, _, _) => RetrySleepDurationProvider(tryCount),
            (lastException, waitTime, tryCount, _) =>
            {
                logger.Info(
                    "Send statistic failed. Retrying after {WaitTime} seconds. (Try {TryCount} of {MaxTries}). Exception: {Exception}",
                    waitTime.TotalSeconds, tryCount,
                    statisticSendMaxTries, lastException);
                return Task.CompletedTask;
            });
}
