namespace DeepL.Models.Statistics;

public interface IStatisticSender
{
    void SendStatisticInBackground(Statistic statistic);

    Task SendStatisticImmediatelyAsync(Statistic statistic);

    /// <summary>
    /// Sends what is still pending; called on shutdown.
    /// </summary>
    void Flush();
}
