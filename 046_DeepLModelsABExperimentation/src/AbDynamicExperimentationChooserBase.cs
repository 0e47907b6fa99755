/*
 * Emits a freshly built T each time the experiments updater signals, and once right away on
 * subscribe. On each emission it picks a variant for Name and remembers it in ChosenVariant. It
 * then calls CreateA or CreateB to match. Subclasses supply Name and the two factories.
 */
using DeepL.Utilities.ABExperimentation;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;
using System;
using System.Reactive;
using System.Reactive.Linq;

namespace DeepL.Models.ABExperimentation;

[Obsolete("Should not be used. Temporary deactivated for SRM investigation.")]
public abstract class AbDynamicExperimentationChooserBase<T>(
    IAbExperimentsUpdater abExperimentsUpdater,
    IAbFlagSystem flagSystem,
    ILogger logger
) : IContainerInstance, IAbDynamicExperimentationChooser<T>
    where T : class
{
    private readonly IAbFlagSystem flagSystem = flagSystem;
    private readonly IAbExperimentsUpdater abExperimentsUpdater = abExperimentsUpdater;
    private readonly ILogger logger = logger;

    public abstract string Name { get; }

    public AbVariant? ChosenVariant { get; private set; }

    public bool IsDynamic => true;

    /// <summary>
    /// Each read builds a new cold pipeline, so no selection runs until subscription, and every
    /// subscriber runs its own selection.
    /// </summary>
    public IObservable<T> ObserveExperimentChanges => BuildExperimentObserver();

    protected abstract T CreateA();

    protected abstract T CreateB();

    private IObservable<T> BuildExperimentObserver()
    {
        // StartWith gives a new subscriber an instance at once instead of waiting for the first
        // update.
        IObservable<Unit> experimentUpdateObserver
            = abExperimentsUpdater.ObserveUpdates.StartWith(Unit.Default);

        return experimentUpdateObserver.Select(_ =>
        {
            // The shared ChosenVariant is overwritten on every emission, so it holds the most
            // recent pick.
            ChosenVariant = flagSystem.ChooseVariantFor(Name);
            return CreateExperiment(ChosenVariant);
        });
    }

    private T CreateExperiment(AbVariant? abVariant)
    {
        // A null or any other enum value is logged, then the switch's discard arm falls back to A.
        if (abVariant is not (AbVariant.A or AbVariant.B))
        {
            logger.Error("[{Initiator}] chosen variant was neither A nor B. This is unexpected. Falling back to A.", nameof(AbDynamicExperimentationChooserBase<T>));
        }
        return abVariant switch
        {
            AbVariant.A => CreateA(),
            AbVariant.B => CreateB(),
            _ => CreateA()
        };
    }
}
