/*
 * Exposes a stream that delivers each new set of A/B web experiment view models.
 */
using System;
using System.Collections.Generic;

namespace DeepL.ViewModels.Translator.Browser
{
	public interface IABWebDelegationViewModel
	{
		IObservable<IEnumerable<ABWebExperimentViewModel>> ObserveABWebExperimentsChange { get; }
	}
}
