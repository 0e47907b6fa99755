using System;
using System.Reactive;
using DeepL.Models.ABExperimentation;
using DeepL.Utilities.ABExperimentation;
using DeepL.Utilities.DI;

namespace DeepL.Models.FeatureGates;

/// <summary>
/// Gates are served with the A/B experiments, under the gate's name: a gate is on when its variant is B.
/// </summary>
#pragma warning disable CS0618 // the updater is the only source of the sync signal
internal sealed class FeatureGatesManager : IFeatureGatesManager, IContainerInstance
{
    private readonly IAbFlagSystem abFlagSystem;
    private readonly IAbExperimentsUpdater abExperimentsUpdater;

    public FeatureGatesManager(IAbFlagSystem abFlagSystem, IAbExperimentsUpdater abExperimentsUpdater)
    {
        this.abFlagSystem = abFlagSystem;
        this.abExperimentsUpdater = abExperimentsUpdater;
    }

    public IObservable<Unit> ObserveGatesLoaded => abExperimentsUpdater.ObserveUpdates;

    public bool IsOn(FeatureGate featureGate) => abFlagSystem.ChooseVariantFor(featureGate.ToString()) == AbVariant.B;
}
#pragma warning restore CS0618
