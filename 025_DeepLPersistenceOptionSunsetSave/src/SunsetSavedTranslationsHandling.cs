/*
 * Exposes the sunset configuration stored on the options repository's entity. Getters read
 * straight from that entity. Setters write to it and save through the repository, but only when
 * the value actually differs. Of the three properties, only a phase change is announced to
 * subscribers; the notification-dot flags are saved without any signal.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DeepL.Models.OptionsHandling;
using DeepL.Persistence.Option.Entities;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;

namespace DeepL.Persistence.Option.SunsetSavedTranslations;

internal sealed class SunsetSavedTranslationsHandling : ISunsetSavedTranslationsHandling, IContainerInstance, IDisposable
{
    private readonly IRepository<DeepL.Persistence.Option.Entities.Options> repository;

    /// <summary>
    /// Re-read on every access rather than cached, so each getter and setter works on the
    /// repository's current entity.
    /// </summary>
    private SunsetSavedTranslationConfiguration Configuration => repository.Entity.SunsetSavedTranslationConfiguration;

    public IObservable<System.Reactive.Unit> ObserveSunsetSavedTranslationsChanges => observeSunsetPhaseChanges.AsObservable();
    /// <summary>
    /// Carries only Unit, so a listener must read CurrentPhase itself to learn the new value.
    /// </summary>
    private readonly Subject<System.Reactive.Unit> observeSunsetPhaseChanges = new();
    private readonly CompositeDisposable compositeDisposable = new();

    public SunsetSavedTranslationsHandling(IRepository<DeepL.Persistence.Option.Entities.Options> repository)
    {
        this.repository = repository;
        observeSunsetPhaseChanges.DisposeLaterBy(compositeDisposable);
    }

    public SunsetSavedTranslationsPhase CurrentPhase
    {
        get => Configuration.CurrentPhase;
        set
        {
            // An equal value changes nothing: it triggers no save and no signal. Setting the same
            // phase twice therefore gives one save and one notification.
            if (Configuration.CurrentPhase != value)
            {
                Configuration.CurrentPhase = value;
                // The save happens before the signal, so the new phase is already persisted when
                // subscribers are notified.
                Save();

                observeSunsetPhaseChanges.OnNextUnit();
            }
        }
    }

    public bool IsSavedTabNotificationDotVisible
    {
        get => Configuration.IsSavedTabNotificationDotVisible;
        set
        {
            if (Configuration.IsSavedTabNotificationDotVisible != value)
            {
                Configuration.IsSavedTabNotificationDotVisible = value;
                Save();
            }
        }
    }

    public bool IsHistoryTabNotificationDotVisible
    {
        get => Configuration.IsHistoryTabNotificationDotVisible;
        set
        {
            if (Configuration.IsHistoryTabNotificationDotVisible != value)
            {
                Configuration.IsHistoryTabNotificationDotVisible = value;
                Save();
            }
        }
    }

    /// <summary>
    /// Each changed property saves on its own, so changing all three costs three saves.
    /// </summary>
    private void Save() => repository.Save();

    public void Dispose() => compositeDisposable.Dispose();
}
