/*
 * Writes prepared statistics as indented JSON into stats.data under the UI test data directory
 * instead of sending them. Background sends run on the background scheduler and immediate sends
 * run on the calling thread. Both append under one lock and then report success or failure to the
 * sent-statistic listener.
 */
using DeepL.Models.Statistics;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Json;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;
using DeepL.Utilities.UiTest;

namespace DeepL.Rpc.Statistics;

internal sealed class StatisticSenderToFile : IPreparedStatisticSender,
                                              IContainerInstance {
    public required IHaveBackgroundScheduler HaveBackgroundScheduler { get; init; }

    public required ILogger Logger { get; init; }

    public required ISentStatisticListener SentStatisticListener { get; init; }

    private readonly IUiTestManager    uiTestManager;
    private readonly JsonConvert       jsonConvert   = new( false );
    private readonly string            statisticsFilename;
    private readonly object            ioLock        = new();

    public StatisticSenderToFile( IUiTestManager uiTestManager ) {
        this.uiTestManager = uiTestManager;
        statisticsFilename = Path.Combine( this.uiTestManager.DataDirectory, "stats.data" );
    }

    public void SendInBackground( PreparedStatistic statistic ) {
        HaveBackgroundScheduler.BackgroundScheduler.Schedule(
            () => SaveStatistic( statistic ) );
    }

    public Task SendImmediatelyAsync( PreparedStatistic statistic ) {
        SaveStatistic( statistic );

        return Task.CompletedTask;
    }

    private void SaveStatistic( PreparedStatistic statistic ) {
        var windowsStatistic = statistic.WindowsStatistic;

        try {
            var json = jsonConvert.Serialize( windowsStatistic, Newtonsoft.Json.Formatting.Indented );

            // The lock serializes appends from the background scheduler and from immediate
            // callers, so their JSON blocks are written one at a time.
            lock ( ioLock )
                uiTestManager.AppendFile( statisticsFilename, json );
            SentStatisticListener.CreateAndPublishSentStatistic( windowsStatistic, true );
        }
        catch ( Exception exception ) {
            // Any failure is logged and then reported as failed. This includes a throw from the
            // listener on the success path, in which case the listener is called a second time.
            Logger.Warning( "Could not write statistic '{Statistic}' to file: {Exception}", windowsStatistic.EventId,
                            exception );
            SentStatisticListener.CreateAndPublishSentStatistic( windowsStatistic, false );
        }
    }

    /// <summary>
    /// Nothing is buffered here, so there is nothing to flush.
    /// </summary>
    public void Flush() {
    }
}
