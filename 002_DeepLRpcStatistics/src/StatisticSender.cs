/*
 * Pushes prepared statistics to the statistics gRPC service. Background sends go into a buffer
 * made by the injected factory, which calls back OnStatisticBufferDequeueAsync. Immediate sends
 * and dequeued items both run SendStatisticImplAsync, which wraps the push in the retry policy and
 * records the outcome with the sent-statistic listener. Flush turns the retry policy off and
 * flushes the buffer, and disposal flushes before the base client is disposed.
 */
using DeepL.Models.Routing;
using DeepL.Models.Statistics;
using DeepL.Pb.Analytics.Windows;
using DeepL.Rpc.Statistics.Resilience;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;
using Grpc.Core;
using System.Threading;

namespace DeepL.Rpc.Statistics;

internal sealed class StatisticSender : GrpcClientBase< StatisticsService.StatisticsServiceClient>,
                                        IPreparedStatisticSender,
                                        IStatisticBufferReceiver< PreparedStatistic>,
                                        IContainerInstance {
    /// <summary>
    /// Deadline in seconds; the constructor copies it into the base client's Timeout.
    /// </summary>
    private static readonly int                  statisticDeadlineSeconds = 10;
    private readonly        ISentStatisticListener        sentStatisticListener;
    private readonly        IPushStatisticRetryPolicy     pushStatisticRetryPolicy;
    private readonly        IStatisticBuffer< PreparedStatistic> statisticBuffer;

    public StatisticSender( IRouteConfiguration        routeConfiguration,
                            ISentStatisticListener     sentStatisticListener,
                            IPushStatisticRetryPolicy  pushStatisticRetryPolicy,
                            Func< IStatisticBufferReceiver<PreparedStatistic>, IStatisticBuffer< PreparedStatistic>>
                                statisticBufferFactory,
                            IGrpcClientBaseContext     context )
        : base( c => new StatisticsService.StatisticsServiceClient( c ), routeConfiguration.StatisticsUrl, context ) {
        this.sentStatisticListener   = sentStatisticListener;
        this.pushStatisticRetryPolicy = pushStatisticRetryPolicy;
        // The buffer is given this instance as its receiver. The listener and the retry policy are
        // assigned above, before any dequeue callback could use them.
        statisticBuffer               = statisticBufferFactory( this );
        Timeout                       = TimeSpan.FromSeconds( statisticDeadlineSeconds );
    }

    public void SendInBackground( PreparedStatistic statistic ) {
        statisticBuffer.Queue( statistic );
    }

    public Task SendImmediatelyAsync( PreparedStatistic statistic ) {
        // Uses CancellationToken.None, so an immediate send cannot be cancelled and is bounded
        // only by the deadline and the retry policy.
        return SendStatisticImplAsync( statistic, CancellationToken.None );
    }

    public Task< StatisticBufferDequeResult> OnStatisticBufferDequeueAsync( PreparedStatistic statistic,
                                                                                CancellationToken       cancellationToken ) {
        return SendStatisticImplAsync( statistic, cancellationToken );
    }

    private Task< StatisticBufferDequeResult> SendStatisticImplAsync( PreparedStatistic statistic,
                                                                         CancellationToken       cancellationToken ) {
        // Only the WindowsStatistic is pushed; OccurredAt and Origin are not sent.
        var serializedStatistic = statistic.WindowsStatistic;

        // The push is passed as a factory, so each call starts a new push. The last callback
        // receives the success flag and records it with the listener.
        return StatisticPush.PushWithRetryAsync(
            pushStatisticRetryPolicy,
            () => PushStatisticImpl( serializedStatistic, cancellationToken ),
            Context.Logger, Severity.Debug,
            isSuccess => RegisterSentStatistic( serializedStatistic, isSuccess ),
            cancellationToken );
    }

    private async Task PushStatisticImpl( WindowsStatistic statistic,
                                          CancellationToken cancellationToken ) {
        // Stops before the RPC when cancellation has already been requested, for example through
        // the buffer's token.
        cancellationToken.ThrowIfCancellationRequested();

        var response = await Client.PushAsync( statistic, Context.Metadata,
                                               GetDeadline(), cancellationToken );

        // A non-success response code is only logged and does not throw, so the push task
        // completes normally.
        if ( response.Code != ResponseCode.Success ) {
            Context.Logger.Warning( "SendStatistic returned {Code}: {Message}",
                                    response.Code, response.InvalidMessageDetails );
        }
        else {
            Context.Logger.Debug( "SendStatistic returned successfully" );
        }
    }

    /// <summary>
    /// Exceptions from the listener are logged and swallowed, so recording can never fail the send
    /// task.
    /// </summary>
    private void RegisterSentStatistic( WindowsStatistic statistic, bool isSuccess ) {
        try {
            sentStatisticListener.CreateAndPublishSentStatistic( statistic, isSuccess );
        }
        catch ( Exception exception ) {
            Context.Logger.Warning( "AddSentStatistic failed: {Exception}", exception );
        }
    }

    public void Flush() {
        // The dispatcher's preparation barrier guarantees that all preceding
        // preparations are done; this stops the retry policy and releases the
        // consumer so its queue is drained and the sender is idle.
        pushStatisticRetryPolicy.SkipPolicy = true;
        statisticBuffer.Flush();
    }

    protected override void Dispose( bool disposing ) {
        try {
            // Flush runs inside try so that the base client is disposed even if flushing throws.
            Flush();
        }
        finally {
            base.Dispose( disposing );
        }
    }
}
