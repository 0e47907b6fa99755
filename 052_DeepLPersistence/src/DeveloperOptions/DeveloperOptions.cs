/*
 * Serves the developer settings from the options entity that the repository currently holds,
 * reading it fresh on each access. Only the update interval can be set: its setter writes the
 * value, saves, then notifies ObserveChanges.
 */
using System.Collections.Immutable;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DeepL.Models.OptionsHandling;
using DeepL.Persistence.Option.Entities;
using DeepL.Utilities.DI;

namespace DeepL.Persistence.DeveloperOptions;

/// <summary>
/// The developer options, stored with the other options. Each change is saved, then announced.
/// </summary>
internal sealed class DeveloperOptions : IReadDeveloperOptions, ISetDeveloperOptions, IContainerInstance, IDisposable
{
    private readonly IRepository<Options> repository;
    private readonly Subject<Unit> changes = new();

    private Options Options => repository.Entity;

    public DeveloperOptions(IRepository<Options> repository) => this.repository = repository;

    public IObservable<Unit> ObserveChanges => changes.AsObservable();

    public TimeSpan AbExperimentsUpdateInterval
    {
        get => Options.AbExperimentsUpdateInterval;
        set
        {
            // The value is saved before subscribers are told, so they see the persisted value;
            // unlike the other handlers, this setter saves and emits even when the value is
            // unchanged.
            Options.AbExperimentsUpdateInterval = value;
            repository.Save();
            changes.OnNext(Unit.Default);
        }
    }

    public bool GrpcDebugLogging => Options.GrpcDebugLogging;

    public int QuickTranslateProMaxCharacterCount => Options.QuickTranslateProMaxCharacterCount;

    public string TestBrowserAuthentication => Options.TestBrowserAuthentication;

    public bool SimulateCefError => Options.SimulateCefError;

    /// <summary>
    /// A new immutable list is built on each read, so callers cannot change the stored list.
    /// </summary>
    public ImmutableList<Tuple<string, string>> TranslatorUrlQueryParameters => Options.TranslatorUrlQueryParameters.ToImmutableList();

    public void Dispose() => changes.Dispose();
}
