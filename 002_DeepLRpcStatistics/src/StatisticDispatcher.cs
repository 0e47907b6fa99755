using DeepL.Models.Statistics;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;
using System.Reactive.Concurrency;
using System.Threading;

namespace DeepL.Rpc.Statistics;

// Sends the single prepared statistic instance through the legacy frontend
// pipeline and through every configured reporting backend.
internal sealed class StatisticDispatcher : IStatisticSender, IDisposable {
    /// <summary>
    /// Upper bound on how long Flush waits for queued preparations.
    /// </summary>
    private static readonly TimeSpan flushTimeout = TimeSpan.FromSeconds( 5 );

    // Bounds hostage memory when the statistics endpoint stalls. Dropping
    // statistics trumps hostaged application memory.
    private const int maxPendingDispatches = 200;

    private readonly IPreparedStatisticSender         legacySender;
    private readonly IReadOnlyList< IStatisticMirror> mirrors;
    private readonly IStatisticPreparer               statisticPreparer;
    private readonly IScheduler                       scheduler;
    private readonly ILogger                          logger;
    private int                                       isFlushed;
    /// <summary>
    /// Counts statistics that were accepted but not yet dispatched. It goes up before scheduling
    /// and goes down exactly once: when the dispatch finishes, or when scheduling fails.
    /// </summary>
    private int                                       pendingDispatches;

    public StatisticDispatcher( IPreparedStatisticSender         legacySender,
                                IReadOnlyList< IStatisticMirror> mirrors,
                                IStatisticPreparer               statisticPreparer,
                                ICreateSchedulerWithDedicatedThread schedulerFactory,
                                ILogger                          logger ) {
        this.legacySender       = legacySender;
        this.mirrors            = mirrors;
        this.statisticPreparer  = statisticPreparer;
        this.logger             = logger;
        scheduler               = schedulerFactory.CreateSchedulerWithDedicatedThread( ThreadPriority.BelowNormal, true );
    }

    /// <summary>
    /// This never throws when the queue is full or after shutdown. The statistic is dropped and a
    /// warning is logged.
    /// </summary>
    public void SendStatisticInBackground( Statistic statistic ) {
        // Capping must happen before the closure captures the statistic:
        // dropped ones must not be hostaged by the queued closure.
        if ( Interlocked.Increment( ref pendingDispatches ) > maxPendingDispatches ) {
            // Undoing the reservation keeps the counter at or below the cap. The log reports the
            // cap, not the exact count.
            Interlocked.Decrement( ref pendingDispatches );
            logger.Warning( "Dropping statistic {Statistic}: {Count} statistics pending",
                            statistic.GetType().Name, maxPendingDispatches );

            return;
        }

        try {
            // From here on, the finally in DispatchInBackground owns the decrement.
            scheduler.Schedule( () => DispatchInBackground( statistic ) );
        }
        catch ( ObjectDisposedException exception ) {
            Interlocked.Decrement( ref pendingDispatches );
            logger.Warning( exception, "Could not dispatch statistic {Statistic} after shutdown",
                            statistic.GetType().Name );
        }
    }

    public Task SendStatisticImmediatelyAsync( Statistic statistic ) {
        // Unlike the background path, preparation here runs on the caller's thread.
        var prepared = statisticPreparer.Prepare( statistic );

        if ( prepared is null )
            return Task.CompletedTask;

        var legacyTask = legacySender.SendImmediatelyAsync( prepared );

        // Mirrors are fire-and-forget. The returned task tracks only the legacy send, and mirror
        // failures are logged, not thrown.
        foreach ( var mirror in mirrors )
            _ = SendToMirrorAsync( mirror, prepared );

        return legacyTask;
    }

    /// <summary>
    /// Runs on the scheduler thread. Every failure is logged here instead of reaching the
    /// scheduler.
    /// </summary>
    private void DispatchInBackground( Statistic statistic ) {
        try {
            var prepared = statisticPreparer.Prepare( statistic );

            if ( prepared is null )
                return;

            legacySender.SendInBackground( prepared );

            // Each mirror's failure is isolated, so the remaining mirrors still receive the
            // statistic.
            ForEachMirror( mirror => mirror.SendInBackground( prepared ) );
        }
        catch ( Exception exception ) {
            logger.Error( exception, "Dispatching statistic {Statistic} failed", statistic.GetType().Name );
        }
        finally {
            Interlocked.Decrement( ref pendingDispatches );
        }
    }

    public void Flush() {
        // Idempotent: window hiding may flush before the application exits.
        if ( Interlocked.Exchange( ref isFlushed, 1 ) == 1 )
            return;

        // Preparation may be a full proto conversion; the dedicated preparation
        // thread wakes within milliseconds when idle, so the barrier hop is
        // cheap and guarantees queued work before Flush has been prepared.
        var preparedQueueDrained = new ManualResetEventSlim();

        scheduler.Schedule( () => preparedQueueDrained.Set() );

        // On timeout, flushing continues anyway. Statistics still being prepared are then not
        // covered by this flush.
        if ( !preparedQueueDrained.Wait( flushTimeout ) )
            logger.Warning( "Preparing statistics did not finish within {Timeout}", flushTimeout );

        legacySender.Flush();

        ForEachMirror( mirror => mirror.Flush() );
    }

    private async Task SendToMirrorAsync( IStatisticMirror mirror, PreparedStatistic prepared ) {
        try {
            await mirror.SendImmediatelyAsync( prepared );
        }
        catch ( Exception exception ) {
            LogMirrorFailure( mirror, exception );
        }
    }

    private void ForEachMirror( Action< IStatisticMirror> action ) {
        foreach ( var mirror in mirrors ) {
            try {
                action( mirror );
            }
            catch ( Exception exception ) {
                LogMirrorFailure( mirror, exception );
            }
        }
    }

    private void LogMirrorFailure( IStatisticMirror mirror, Exception exception ) {
        logger.Warning( exception, "Statistic mirror {Mirror} failed", mirror.GetType().Name );
    }

    public void Dispose() {
        // If Flush already ran, for example on window hiding, this call is a no-op.
        Flush();

        // The schedulers created by the container are disposable; the Singleton
        // test double created with New() is not.
        ( scheduler as IDisposable )?.Dispose();
    }
}
