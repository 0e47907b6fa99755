using System;
using System.Reactive;

namespace DeepL.Models.FeatureGates;

/// <summary>
/// Tells whether a feature gate is on, and when the gates were loaded again.
/// </summary>
public interface IFeatureGatesManager
{
    IObservable<Unit> ObserveGatesLoaded { get; }

    bool IsOn(FeatureGate featureGate);
}
