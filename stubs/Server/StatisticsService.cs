// Stand-in for the program's analytics server: the gRPC StatisticsService.Push of DeepL.Pb.Analytics.Windows.
using System.Collections.Concurrent;
using DeepL.Pb.Analytics.Windows;
using Grpc.Core;

namespace StandIn;

/// <summary>
/// Keeps every statistic pushed to it, in arrival order, and answers success; while
/// <see cref="FailWith"/> is set it answers every push with that status instead, as a failing server.
/// </summary>
public sealed class StatisticsService : DeepL.Pb.Analytics.Windows.StatisticsService.StatisticsServiceBase, IStandInService
{
    private int attempts;

    public ConcurrentQueue<WindowsStatistic> Received { get; } = new();

    public StatusCode? FailWith { get; set; }

    /// <summary>Every push that reached the server, failed ones included.</summary>
    public int Attempts => attempts;

    public void Register(StandInServer server) =>
        server.AddGrpcService(DeepL.Pb.Analytics.Windows.StatisticsService.BindService(this));

    public override Task<PushResponse> Push(WindowsStatistic request, ServerCallContext context)
    {
        Interlocked.Increment(ref attempts);
        if (FailWith is { } status)
        {
            throw new RpcException(new Status(status, "The stand-in answers with a failure."));
        }

        Received.Enqueue(request);
        return Task.FromResult(new PushResponse { Code = ResponseCode.Success });
    }
}
