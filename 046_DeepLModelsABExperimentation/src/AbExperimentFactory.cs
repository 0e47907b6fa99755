/*
 * Builds experiments through the interface, so callers such as the experiment manager, when it
 * rebuilds its in-app list, don't construct the concrete type.
 */
using DeepL.Utilities.ABExperimentation;

namespace DeepL.Models.ABExperimentation;

internal class AbExperimentFactory : IAbExperimentFactory
{
    public IAbExperiment Create(int id, string name, AbVariant variant, int breakout, AbExperimentType type)
        => new AbExperiment(
            id: id,
            name: name,
            variant: variant,
            breakout: breakout,
            type: type
        );
}
