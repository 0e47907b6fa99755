using System;
using System.Collections.Generic;
using DeepL.Models.ABExperimentation;

namespace DeepL.ViewModels.Browser.Cookies;

/// <summary>
/// Contract for an <see cref="IAbWebExperimentSender"/> that is also exposing the experiments it has sent to the web as
/// observable <see cref="AbWebExperimentViewModel"/>s.
/// </summary>
public interface IAbWebExperimentSenderViewModel
{
    /// <summary>Notifies of an change in the experiments that have been sent to the web.</summary>
    IObservable<IEnumerable<AbWebExperimentViewModel>> ObserveAbWebExperimentsChange { get; }
}
