using System.Reactive.Linq;
using DeepL.Models.Statistics;
using DeepL.Models.Statistics.Domain;
using DeepL.Utilities.DI;
using DeepL.Utilities.Events;
using DeepL.ViewModels.Messages;
using DeepL.ViewModels.Statistics;
using DeepL.Views;

namespace DeepL.ViewModels.App;

/// <summary>
/// Publishes the app-started statistic, flushes the statistic sender on quit and closes the app
/// when a removal asks it to (CloseApp over IPC).
/// </summary>
internal sealed class AppViewModel : IAppViewModel, IContainerInstance, IDisposable
{
    private readonly IEventAggregator events;
    private readonly IStatisticSenderFactory statisticSenderFactory;
    private readonly IDisposable closeAppSubscription;

    /// <summary>
    /// The hub is taken so that statistics published from the start on reach the sender.
    /// </summary>
    public AppViewModel(IEventAggregator events, IStatisticSenderFactory statisticSenderFactory, StatisticHub _, Lazy<IShutdown> shutdown)
    {
        this.events = events;
        this.statisticSenderFactory = statisticSenderFactory;
        closeAppSubscription = events.Observe<CloseApp>().Subscribe(_ => shutdown.Value.ShutdownApplication());
    }

    public void PublishAppStartedStatistic() => events.Publish(new AppStartedStatistic());

    public void FlushBufferedStatistics() => statisticSenderFactory.Create().Flush();

    /// <summary>
    /// No part of this version keeps the user's activity; the call stays for the App's handlers.
    /// </summary>
    public void SignalAppActivity()
    {
    }

    public void Dispose() => closeAppSubscription.Dispose();
}
