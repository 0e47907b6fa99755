/*
 * Runs a statistic push either directly or through a Polly pipeline in which a circuit breaker
 * wraps a wait-and-retry policy. ExecuteAsync builds the pipeline on its first non-skipped call
 * and reuses it afterwards, so only the break duration set before that call takes effect. Only an
 * exception that survives every retry reaches the breaker.
 */
using DeepL.Utilities.Logging;
using Polly;

namespace DeepL.Rpc.Statistics.Resilience;

internal sealed class PushStatisticRetryPolicy : IPushStatisticRetryPolicy
{
    private readonly ILogger logger;

    /// <summary>
    /// Counts retries, not attempts: a push that keeps failing runs six times before its exception
    /// leaves the retry policy.
    /// </summary>
    private static readonly int statisticSendMaxTries = 5;
    private AsyncPolicy? sendStatisticRetryPolicy;

    /// <summary>
    /// Retry numbers start at 1, so the five waits are 1, 2, 4, 8 and 16 seconds. The provider is
    /// read on each retry, so replacing it works even after the pipeline exists.
    /// </summary>
    internal Func<int, TimeSpan> RetrySleepDurationProvider { get; set; } = tryCount => TimeSpan.FromSeconds(Math.Pow(2, tryCount - 1));

    public bool SkipPolicy { get; set; }

    public TimeSpan CircutBreakerBreakDuration { get; internal set; } = TimeSpan.FromSeconds(30);

    public string SenderName { get; set; } = "Statistic";

    public Severity RetrySeverity { get; set; } = Severity.Info;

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

        this.sendStatisticRetryPolicy ??= CreateSendStatisticPolicy();

        return this.sendStatisticRetryPolicy.ExecuteAsync(pushAction);
    }

    private AsyncPolicy CreateSendStatisticPolicy() => CreateCircutBreakerPolicy().WrapAsync(CreateRetryPolicy());

    /// <summary>
    /// With one allowed exception, the first failure that escapes the retry policy opens the
    /// circuit. It handles every exception, so an OperationCanceledException passed through by the
    /// retry policy opens it too.
    /// </summary>
    private AsyncPolicy CreateCircutBreakerPolicy() =>
        Policy.Handle<Exception>().CircuitBreakerAsync(
            exceptionsAllowedBeforeBreaking: 1,
            durationOfBreak: this.CircutBreakerBreakDuration,
            onBreak: (_, timeSpan) =>
            {
                this.logger.Log(this.RetrySeverity, "{SenderName} sending suspended for {Seconds} seconds", SenderName,
                                timeSpan.TotalSeconds);
            },
            onReset: () => { this.logger.Log(this.RetrySeverity, "{SenderName} sending reset.", SenderName); });

    /// <summary>
    /// Cancellations are excluded so they propagate at once instead of being retried.
    /// </summary>
    private AsyncPolicy CreateRetryPolicy() =>
        Policy.Handle<Exception>(ex => ex is not OperationCanceledException).WaitAndRetryAsync(
            retryCount:
            statisticSendMaxTries,
            sleepDurationProvider:
            (tryCount, _, _) => this.RetrySleepDurationProvider(tryCount),
            onRetryAsync:
            (lastException, waitTime, tryCount, _) =>
            {
                this.logger.Log(
                    this.RetrySeverity,
                    lastException,
                    "{SenderName} sending failed. Retrying after {WaitTime} seconds. (Try {TryCount} of {MaxTries})",
                    this.SenderName,
                    waitTime.TotalSeconds,
                    tryCount,
                    statisticSendMaxTries);

                return Task.CompletedTask;
            });
}
