using System.Threading.Tasks;

namespace DeepL.Rpc.Statistics
{
    /// <summary>
    /// Interface for sending a statistics already prepared and brought to the Windows Analytics Protobuf format
    /// </summary>
    public interface IPreparedStatisticSender
    {
        /// <summary>
        /// Sends a single <see cref="PreparedStatistic"/> in the background.
        /// </summary>
        /// <param name="statistic">The <see cref="PreparedStatistic"/> to send.</param>
        void SendInBackground(PreparedStatistic statistic);

        /// <summary>
        /// Sends a single <see cref="PreparedStatistic"/> immediately on the calling thread.
        /// Should only be used if needed, SendInBackground should be preferred.
        /// </summary>
        /// <param name="statistic">The <see cref="PreparedStatistic"/> to send.</param>
        Task SendImmediatelyAsync(PreparedStatistic statistic);

        /// <summary>
        /// Called on app shutdown, to flush buffered statistics.
        /// </summary>
        void Flush();
    }
}
