namespace DeepL.Rpc.Statistics.Resilience
{
    /// <summary>
    /// Interface for statistic buffer consumers
    /// </summary>
    /// <typeparam name="TItem">The buffered statistic item type</typeparam>
    public interface IStatisticBufferReceiver<in TItem>
    {
        /// <summary>
        /// A method implementing the logic of processing a dequeued statistic.
        /// </summary>
        /// <param name="item">The dequeued item to process</param>
        /// <param name="cancellationToken">The cancellation token for stopping the dequeueing</param>
        /// <returns>The result of the processing</returns>
        Task<StatisticBufferDequeResult> OnStatisticBufferDequeueAsync(TItem item, CancellationToken cancellationToken);
    }
}
