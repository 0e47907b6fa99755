/*
 * Refreshes the server-assigned A/B experiments on a timer and tells listeners. A developer option
 * supplies the interval, and each change to it restarts the timer. The timer's subscription lives
 * in a SerialDisposable, so the previous timer is disposed. Ticks only trigger an update while
 * IsAutoUpdateActive is set, and it starts false. An update first applies fresh experiments
 * through the lazily resolved manager, then emits on ObserveUpdates.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using DeepL.Models.OptionsHandling;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;

namespace DeepL.Models.ABExperimentation;

[Obsolete("Should not be used. Temporary deactivated for SRM investigation.")]
internal sealed class AbExperimentsUpdater : IAbExperimentsUpdater
{
    public AbExperimentsUpdater(
        IReadDeveloperOptions readDeveloperOptions,
        ILogger logger,
        ISetDeveloperOptions setDeveloperOptions,
        IHaveBackgroundScheduler haveBackgroundScheduler,
        Lazy<IAbManageExperiments> manageExperiments
    )
    {
        this.logger = logger;
        this.setDeveloperOptions = setDeveloperOptions;
        this.haveBackgroundScheduler = haveBackgroundScheduler;
        this.manageExperiments = manageExperiments;

        // StartWith applies the current interval at once. Field initializers have already created
        // both disposables, so this synchronous first call to StartAutoUpdater finds them ready.
        readDeveloperOptions.ObserveChanges
            .Select(_ => readDeveloperOptions.AbExperimentsUpdateInterval)
            .StartWith(readDeveloperOptions.AbExperimentsUpdateInterval)
            .Subscribe(StartAutoUpdater)
            .DisposeLaterBy(compositeDisposable);

        // Because the serial disposable is registered here, Dispose also stops whichever timer is
        // current.
        updaterDisposable.DisposeLaterBy(compositeDisposable);
    }

    private readonly ILogger logger;
    private readonly ISetDeveloperOptions setDeveloperOptions;
    private readonly IHaveBackgroundScheduler haveBackgroundScheduler;
    private readonly Lazy<IAbManageExperiments> manageExperiments;

    public bool IsAutoUpdateActive { get; set; } = false;
    public IObservable<Unit> ObserveUpdates => updatesSubject.AsObservable();
    public bool IsAutoUpdaterRunning => updaterDisposable.Disposable != null;

    private readonly CompositeDisposable compositeDisposable = new();

    private readonly ISubject<Unit> updatesSubject = new Subject<Unit>();

    private readonly SerialDisposable updaterDisposable = new();

    private void StartAutoUpdater(TimeSpan interval)
    {
        IObservable<long> observable;

        // Observable.Interval rejects a negative period. In that case the fallback writes 120
        // minutes back to the options so the bad value isn't kept.
        try
        {
            observable = Observable.Interval(period: interval, scheduler: haveBackgroundScheduler.BackgroundScheduler);
        }
        catch (Exception exception)
        {
            logger.Warning("Exception during setting up experiments update interval: {Exception}", exception);
            setDeveloperOptions.AbExperimentsUpdateInterval = TimeSpan.FromMinutes(120);
            observable = Observable.Interval(period: TimeSpan.FromMinutes(120), scheduler: haveBackgroundScheduler.BackgroundScheduler);
        }

        // Assigning a new timer disposes the old one. SelectMany doesn't wait for a running
        // update, so a slow update can overlap the next tick.
        updaterDisposable.Disposable = observable
            .Where(_ => IsAutoUpdateActive)
            .SelectMany(async _ =>
            {
                await UpdateAsync();
                return Unit.Default;
            })
            .Subscribe();
    }

    public async Task UpdateAsync()
    {
        await manageExperiments.Value.UpdateAsync();
        Refresh();
    }

    public void Refresh() => updatesSubject.OnNextUnit();

    public void Dispose() => compositeDisposable.Dispose();
}
