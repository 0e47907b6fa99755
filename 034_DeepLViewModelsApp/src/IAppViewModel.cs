namespace DeepL.ViewModels.App;

/// <summary>
/// The app's own doings that are not a view: its start statistic, the statistics flushed on quit,
/// the user's activity.
/// </summary>
public interface IAppViewModel
{
    void PublishAppStartedStatistic();

    /// <summary>
    /// Sends the statistics still pending; called before the app closes.
    /// </summary>
    void FlushBufferedStatistics();

    void SignalAppActivity();
}
