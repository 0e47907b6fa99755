using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DeepL.Models.ABExperimentation;
using DeepL.Utilities.ABExperimentation;
using DeepL.Utilities.DI;

namespace DeepL.ViewModels.Browser.Cookies;

/// <summary>
/// A <see cref="IAbWebExperimentSender"/> that also exposes the sent experiments as an observable list of
/// <see cref="AbWebExperimentViewModel"/>s.
/// </summary>
internal class AbWebExperimentSenderViewModel(
    Func<IAbExperiment, AbWebExperimentViewModel> experimentViewModelFactory
) : IAbWebExperimentSenderViewModel, IAbWebExperimentSender, IContainerInstance
{
    /// <summary>
    /// Backing field for <see cref="ObserveAbWebExperimentsChange"/>. This subject stores an observable collection
    /// of <see cref="AbWebExperimentViewModel"/>s. Everytime a new ABExperiment is sent, the sequence recomputes.
    /// </summary>
    private readonly BehaviorSubject<IEnumerable<AbWebExperimentViewModel>> abWebExperimentChanges = new([]);

    /// <inheritdoc cref="IAbWebExperimentSenderViewModel.ObserveAbWebExperimentsChange"/>
    public IObservable<IEnumerable<AbWebExperimentViewModel>> ObserveAbWebExperimentsChange
        => abWebExperimentChanges.AsObservable();

    /// <inheritdoc cref="IAbWebExperimentSender.SendVariants"/>
    public IDictionary<string, AbVariant> SendVariants { get; } = new Dictionary<string, AbVariant>();

    /// <summary>Lock object for setting, clearing and retrieving the <see cref="SendVariants"/>.</summary>
    private readonly object variantLock = new();

    /// <inheritdoc cref="IAbWebExperimentSender.SendToWeb"/>
    public void SendToWeb(IEnumerable<IAbExperiment> enumerableExperiments)
    {
        // Materialised once because the sequence is read twice, for the view models and for the
        // variants, and a lazy source could yield different items or re-run work.
        var experiments = enumerableExperiments.ToList();
        // The factory runs once per experiment on every send, outside the lock.
        var experimentViewModels = experiments.Select(experimentViewModelFactory).ToList();

        // Notify observers of new experiments
        abWebExperimentChanges.OnNext(experimentViewModels);

        // IMPORTANT: The call site does NOT expect an exception to be thrown.
        // Guard against concurrent modification on the `SendVariants` as that would manifest as
        // malformed JS template that would break the entire front-end for the user.
        lock (variantLock)
        {
            // Clearing first makes the dictionary hold only this call's experiments, so variants
            // from an earlier send never linger. Observers were already notified above, before
            // this replacement.
            SendVariants.Clear();
            foreach (var experiment in experiments)
            {
                // The indexer overwrites rather than adding, so when two experiments share a name
                // the later one's variant wins and no duplicate-key exception reaches the caller.
                // A null name would still throw.
                SendVariants[experiment.Name] = experiment.Variant;
            }
        }
    }
}
