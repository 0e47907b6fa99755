/*
 * Picks the statistics sender for the process: a file-writing sender while a UI test is active,
 * and the gRPC sender otherwise. The chosen instance is built once and reused.
 */
using DeepL.Models.Statistics;
using DeepL.Utilities.DI;
using DeepL.Utilities.UiTest;

namespace DeepL.Rpc.Statistics;

internal sealed class StatisticSenderFactory : IStatisticSenderFactory
{
    public required IUiTestManager UiTestManager { get; init; }

    public required System.Func<StatisticSender> RpcFactory { get; init; }

    public required System.Func<StatisticSenderToFile> FileFactory { get; init; }

    private IStatisticSender? statisticSender;

    public IStatisticSender Create()
    {
        // The UI-test check happens only on the first call. Later calls return the cached sender
        // even if IsUiTestActive has changed since.
        return statisticSender ??=
            UiTestManager.IsUiTestActive
                ? FileFactory()
                : RpcFactory();
    }
}
