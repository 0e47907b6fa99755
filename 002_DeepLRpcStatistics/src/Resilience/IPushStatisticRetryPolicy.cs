using DeepL.Utilities.Logging;

namespace DeepL.Rpc.Statistics.Resilience
{
    /// <summary>
    /// Interface for retry policies used for pushing statistics
    /// </summary>
    public interface IPushStatisticRetryPolicy
    {
        /// <summary>
        /// Sets the capability to skip the retry during execution.
        /// The property has no effect when setting to false.
        /// Retries cannot be enabled, after skipping happened once.
        /// </summary>
        bool SkipPolicy { get; set; }

        /// <summary>
        /// The duration of seconds the Circuit Breaker will stay open before going into half-open mode.
        /// </summary>
        TimeSpan CircutBreakerBreakDuration { get; }

        /// <summary>
        /// The name of the sender emitting the statistic.
        /// </summary>
        string SenderName { get; set; }

        /// <summary>
        /// The severity of the retry logs.
        /// </summary>
        Severity RetrySeverity { get; set; }

        /// <summary>
        /// Executes <paramref name="pushAction"/> considering the retry policy.
        /// </summary>
        Task ExecuteAsync(Func<Task> pushAction);
    }
}
