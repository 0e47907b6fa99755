using System;
using System.Threading.Tasks;

namespace DeepL.Rpc.Statistics.Resilience
{
    internal interface IPushStatisticRetryPolicy
    {
        /// <summary>
        /// When true, the push is meant to run without the retry and breaker policies.
        /// </summary>
        public bool SkipPolicy { get; set; }

        public TimeSpan CircutBreakerBreakDuration { get; }

        /// <summary>
        /// Executes the given async push action with given resilience policy.
        /// If an exception is raised while executing the async action or some policy is triggered, no handling is performed in this method.
        /// In this case the exception must be handled by the caller.
        /// </summary>
        Task ExecuteAsync(Func<Task> pushAction);
    }

    internal interface IStatisticBuffer
    {
        void Queue(Models.Statistics.Statistic statistic);

        void Flush();
    }

    internal interface IStatisticBufferReceiver
    {
        Task<StatisticBufferDequeResult> OnStatisticBufferDequeueAsync(Models.Statistics.Statistic statistic, System.Threading.CancellationToken cancellationToken);
    }

    /// <summary>
    /// Tells the buffer what to do with a dequeued statistic after the receiver handled it.
    /// </summary>
    internal enum StatisticBufferDequeResult
    {
        Ok,
        /// <summary>
        /// Requeues without waiting.
        /// </summary>
        QueueAgain,
        /// <summary>
        /// Requeues only after a delay, such as the breaker's break duration.
        /// </summary>
        WaitAndQueueAgain,
        /// <summary>
        /// Drops the statistic without retrying.
        /// </summary>
        Ignore,
    }
}
