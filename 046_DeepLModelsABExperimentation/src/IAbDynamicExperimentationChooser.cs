/*
 * Extends IAbExperimentationChooser with a stream of T values; out makes T covariant.
 */
using System;

namespace DeepL.Models.ABExperimentation;

public interface IAbDynamicExperimentationChooser<out T> : IAbExperimentationChooser
    where T : class
{
    IObservable<T> ObserveExperimentChanges { get; }
}
