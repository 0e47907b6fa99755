/*
 * Builds the single statistic sender on the first call to Create and returns that same instance
 * afterwards. While a UI test is active it dispatches to the file writer with no mirrors;
 * otherwise it dispatches to the RPC sender plus the mirrors.
 */
using DeepL.Models.Statistics;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;
using DeepL.Utilities.UiTest;

namespace DeepL.Rpc.Statistics;

internal sealed class StatisticSenderFactory : IStatisticSenderFactory, IContainerInstance {
    public required IUiTestManager                                UiTestManager  { get; init; }
    public required Func< StatisticSender>                        RpcFactory     { get; init; }
    public required Func< StatisticSenderToFile>                  FileFactory    { get; init; }
    public required Func< IReadOnlyList< IStatisticMirror>>       MirrorsFactory { get; init; }
    public required Func< IPreparedStatisticSender, IReadOnlyList< IStatisticMirror>, StatisticDispatcher>
                                                                  DispatcherFactory { get; init; }
    public required ILogger Logger { get; init; }

    private IStatisticSender? statisticSender;

    public IStatisticSender Create() {
        // IsUiTestActive is read only on the first call, so later changes do not switch the
        // sender.
        statisticSender ??= UiTestManager.IsUiTestActive
                                ? DispatcherFactory( FileFactory(), [] )
                                : DispatcherFactory( RpcFactory(), CreateMirrors() );

        return statisticSender;
    }

    private IReadOnlyList< IStatisticMirror> CreateMirrors() {
        try {
            return MirrorsFactory();
        }
        catch ( Exception exception ) {
            // A failing mirror factory is logged and replaced by an empty list, leaving the legacy
            // sender as the only target.
            Logger.Error( exception, "Creating the statistic mirrors failed, sending legacy statistics only" );

            return [];
        }
    }
}
