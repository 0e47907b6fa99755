using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics
{
    /// <summary>
    /// An interface for listening to sent statistics
    /// </summary>
    public interface ISentStatisticListener
    {
        /// <summary>
        /// Called when an analytic was sent successfully/failed.
        /// </summary>
        /// <param name="statistic">The send statistic.</param>
        /// <param name="wasSentSuccessful">Whether the analytic could be sent successfully.</param>
        void CreateAndPublishSentStatistic(Pb.Analytics.Windows.WindowsStatistic statistic, bool wasSentSuccessful);

        /// <summary>
        /// Called when an client event was sent successfully/failed.
        /// </summary>
        /// <param name="eventName">The new event name.</param>
        /// <param name="url">The new event url.</param>
        /// <param name="json">The client json network string containing all characters that are not allowed in Windows Analytics</param>
        /// <param name="wasSentSuccessful">Whether the analytic could be sent successfully.</param>
        void CreateAndPublishSentClientEvent(string eventName, string url, string json, bool wasSentSuccessful);
    }
}
