namespace DeepL.Rpc.Statistics.Resilience
{
    /// <summary>
    /// Interface for buffering statistics
    /// </summary>
    /// <typeparam name="TItem">The statistic item type</typeparam>
    public interface IStatisticBuffer<in TItem>
    {
        /// <summary>
        /// Queues a statistic <see cref="IStatisticBuffer{TItem}"/> for later processing
        /// </summary>
        /// <param name="item">The statistic item to be queued</param>
        void Queue(TItem item);

        /// <summary>
        /// Flushes the buffer contents immediately.
        /// </summary>
        void Flush();
    }
}
