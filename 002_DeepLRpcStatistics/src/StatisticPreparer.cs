/*
 * Turns a model Statistic into a PreparedStatistic. It enriches the statistic in place, converts
 * it to a WindowsStatistic and tags it Webview or Native. CreateContext runs the same
 * enrich-and-convert path on a private statistic to build a context message. Both methods catch
 * every exception, log it as a warning or an error according to IsInfrastructureFailure, and
 * return null.
 */
using System.Diagnostics.CodeAnalysis;
using DeepL.Models.Statistics;
using DeepL.Models.Statistics.Domain;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;
using DeepL.Pb.Analytics.Windows;

namespace DeepL.Rpc.Statistics;

internal sealed class StatisticPreparer(
    IMultiStatisticEnricher   statisticEnricher,
    IWindowsStatisticConverter windowsStatisticConverter,
    ILogger                    logger ) : IStatisticPreparer, IStatisticContextProvider, IContainerInstance {
    /// <summary>
    /// A TypeInitializationException counts as an infrastructure failure only when its type name
    /// starts with this prefix, and its inner exception is then not inspected. Other exceptions are
    /// judged by walking their inner exception chain.
    /// </summary>
    private const string generatedProtobufNamespace = "DeepL.Pb.";

    public PreparedStatistic? Prepare( Statistic statistic ) {
        try {
            statisticEnricher.Enrich( statistic );

            var windowsStatistic = windowsStatisticConverter.Convert( statistic );

            // A missing conversion or the WindowsUndefined event id means no mapping exists, so
            // the statistic is dropped by returning null.
            if ( windowsStatistic is null
                 || windowsStatistic.EventId == EventID.WindowsUndefined ) {
                logger.Error( "Unknown Statistic {Statistic}", statistic.GetType().Name );

                return null;
            }

            // Only ExternalStatistic instances are marked Webview.
            var origin = statistic is ExternalStatistic
                             ? StatisticOrigin.Webview
                             : StatisticOrigin.Native;

            // The time comes from the model statistic, so a statistic queued for later still
            // carries the moment it occurred.
            return new PreparedStatistic( windowsStatistic, statistic.Time, origin );
        }
        catch ( Exception exception ) when ( IsInfrastructureFailure( exception ) ) {
            logger.Warning( "Create Statistic failed: {Exception}", exception );
        }
        catch ( Exception exception ) {
            logger.Error( "Create Statistic failed: {Exception}", exception );
        }

        return null;
    }

    /// <summary>
    /// Returns null on any failure, so callers must handle a missing context.
    /// </summary>
    public WindowsStatistic? CreateContext() {
        try {
            var contextStatistic = new ContextStatistic();

            statisticEnricher.Enrich( contextStatistic );

            return windowsStatisticConverter.ConvertContext( contextStatistic );
        }
        catch ( Exception exception ) when ( IsInfrastructureFailure( exception ) ) {
            logger.Warning( "Create statistic context failed: {Exception}", exception );
        }
        catch ( Exception exception ) {
            logger.Error( "Create statistic context failed: {Exception}", exception );
        }

        return null;
    }

    // Outgoing preparation must never crash the application. Infrastructure
    // failures - resource exhaustion and unloadable generated protobuf types -
    // are logged as warnings; all other failures are logged as errors.
    internal static bool IsInfrastructureFailure( Exception exception )
        => exception is OutOfMemoryException
                        or BadImageFormatException
        || ( exception is TypeInitializationException typeInitializationException
                 ? typeInitializationException.TypeName.StartsWith( generatedProtobufNamespace, StringComparison.Ordinal )
                 : exception.InnerException is { } inner && IsInfrastructureFailure( inner ) );

    /// <summary>
    /// Exists only to be enriched for CreateContext; ShouldBeSent is false.
    /// </summary>
    private sealed class ContextStatistic : Statistic {
        public override bool ShouldBeSent => false;
    }
}
