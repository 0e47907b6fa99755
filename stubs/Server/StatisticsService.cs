// Stand-in for the program's analytics server: the gRPC StatisticsService.Push of DeepL.Pb.Analytics.Windows.
using System.Collections.Concurrent;
using DeepL.Pb.Analytics.Windows;
using Grpc.Core;

namespace StandIn;

/// <summary>
/// Keeps every statistic pushed to it, in arrival order, and answers success.
/// </summary>
public sealed class StatisticsService : DeepL.Pb.Analytics.Windows.StatisticsService.StatisticsServiceBase, IStandInService
{
    public ConcurrentQueue<WindowsStatistic> Received { get; } = new();

    public void Register(StandInServer server) =>
        server.AddGrpcService(DeepL.Pb.Analytics.Windows.StatisticsService.BindService(this));

    public override Task<PushResponse> Push(WindowsStatistic request, ServerCallContext context)
    {
        Received.Enqueue(request);
        return Task.FromResult(new PushResponse { Code = ResponseCode.Success });
    }
}
