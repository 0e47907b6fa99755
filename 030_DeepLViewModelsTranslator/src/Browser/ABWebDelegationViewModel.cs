/*
 * Turns a list of A/B experiments into web experiment view models, publishes them to observers,
 * and remembers which variant was first sent for each experiment name. SendToWeb maps every
 * experiment through the injected factory and pushes the list through a BehaviorSubject, so a late
 * subscriber still gets the latest list (an empty list before the first send). Under a lock, it
 * then records variants for names not seen before and rebuilds an immutable snapshot. SendVariants
 * reads that snapshot under the same lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DeepL.Models.ABExperimentation;
using DeepL.Utilities;
using DeepL.Utilities.ABExperimentation;

namespace DeepL.ViewModels.Translator.Browser
{
    internal class ABWebDelegationViewModel : IABWebDelegationViewModel
    {
        private readonly BehaviorSubject<IEnumerable<ABWebExperimentViewModel>> abWebExperimentChanges;
        private readonly Func<IABExperiment, ABWebExperimentViewModel> experimentViewModelFactory;
        /// <summary>
        /// Keeps only the first variant seen per name and is changed only while variantLock is
        /// held.
        /// </summary>
        private readonly IDictionary<string, ABVariant> sendVariants = new Dictionary<string, ABVariant>();
        private readonly object variantLock = new();
        private IImmutableDictionary<string, ABVariant>? immutableSendVariants;

        public IImmutableDictionary<string, ABVariant> SendVariants => GetImmutableDictionary();

        public ABWebDelegationViewModel(Func<IABExperiment, ABWebExperimentViewModel> experimentViewModelFactory)
        {
            abWebExperimentChanges = new BehaviorSubject<IEnumerable<ABWebExperimentViewModel>>(new List<ABWebExperimentViewModel>());
            this.experimentViewModelFactory = experimentViewModelFactory;
        }

        public void SendToWeb(IImmutableList<IABExperiment> experiments)
        {
            // ToList runs the factory once per experiment here, so re-enumerating the list later
            // does not create new view models.
            IEnumerable<ABWebExperimentViewModel> viewModels = experiments.Select(experimentViewModelFactory).ToList();
            abWebExperimentChanges.OnNext(viewModels);

            lock (variantLock)
            {
                // For example, if experiment "x" is first sent with variant A and later with B, A
                // is kept and B is ignored.
                foreach (var experiment in experiments.Where(e => !sendVariants.ContainsKey(e.Name)))
                {
                    sendVariants[experiment.Name] = experiment.Variant;
                }

                // Readers only ever get this finished copy, never the dictionary while it is being
                // changed.
                immutableSendVariants = sendVariants.ToImmutableDictionary();
            }
        }

        private IImmutableDictionary<string, ABVariant> GetImmutableDictionary()
        {
            lock (variantLock)
            {
                // Returns an empty dictionary until SendToWeb has run once.
                return immutableSendVariants ?? ImmutableDictionary<string, ABVariant>.Empty;
            }
        }

        public IObservable<IEnumerable<ABWebExperimentViewModel>> ObserveABWebExperimentsChange => abWebExperimentChanges.AsObservable();
    }
}
