using System.Reactive.Linq;
using DeepL.Models.Statistics;
using DeepL.Utilities.DI;
using DeepL.Utilities.Events;

namespace DeepL.ViewModels.Statistics;

/// <summary>
/// Takes every statistic published on the event aggregator and hands those that should be sent to
/// the statistic sender, which enriches, converts and sends them in the background.
/// </summary>
public sealed class StatisticHub : IContainerInstance, IDisposable
{
    private readonly IDisposable subscription;

    public StatisticHub(IEventAggregator events, IStatisticSenderFactory statisticSenderFactory)
    {
        var statisticSender = statisticSenderFactory.Create();

        subscription = events.Observe<Statistic>()
                             .Where(statistic => statistic.ShouldBeSent)
                             .Subscribe(statisticSender.SendStatisticInBackground);
    }

    public void Dispose()
    {
        subscription.Dispose();
    }
}
