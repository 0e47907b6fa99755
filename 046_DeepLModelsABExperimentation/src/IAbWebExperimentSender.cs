/*
 * Contract for sending experiments to the web and exposing a string-keyed map of variants.
 */
using System.Collections.Generic;
using DeepL.Utilities.ABExperimentation;

namespace DeepL.Models.ABExperimentation;

public interface IAbWebExperimentSender
{
    IDictionary<string, AbVariant> SendVariants { get; }

    void SendToWeb(IEnumerable<IAbExperiment> enumerableExperiments);
}
