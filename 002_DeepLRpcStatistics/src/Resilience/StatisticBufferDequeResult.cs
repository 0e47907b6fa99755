namespace DeepL.Rpc.Statistics.Resilience
{
    /// <summary>
    /// Describes the result of processing a dequeued buffered statistic
    /// </summary>
    public enum StatisticBufferDequeResult
    {
        /// <summary>
        /// The dequeue was successful.
        /// </summary>
        Ok,

        /// <summary>
        /// The dequeue failed, the item should be queued again immediately.
        /// </summary>
        QueueAgain,

        /// <summary>
        /// Dequeue failed, this and following dequeues should wait until a condition is met.
        /// The queue waits a fixed time before dequeuing the next item.
        /// Successful outcomes of preceding dequeues do not influence the state of the processing queue.
        /// </summary>
        WaitAndQueueAgain,
    }
}
