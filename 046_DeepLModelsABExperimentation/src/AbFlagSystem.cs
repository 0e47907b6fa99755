/*
 * Decides which variant an experiment name gets, by a fixed priority. First comes a variant a
 * chooser has already chosen, then a persisted overwrite, then the server-synced original.
 * ChooseVariantFor returns only the variant. ChooseReasonablyAVariantFor also reports which source
 * won, through the injected factory.
 */
using System;
using DeepL.Utilities.ABExperimentation;
using DeepL.Utilities.DI;

namespace DeepL.Models.ABExperimentation;

internal class AbFlagSystem(
    IAbManageExperiments manageExperiments,
    IAbFlagSystemOverwriteContainer flagSystemOverwriteContainer,
    IAbManageChoosers manageChoosers,
    Func<AbVariant, AbVariantChoiceReason, IAbReasonedVariantChoice> reasonedVariantChoiceFactory
) : IAbFlagSystem
{
    /// <summary>
    /// Each call rebuilds the choosers' current choices. Once a chooser has chosen, later
    /// overwrites don't change its answer. When no source knows the name, this returns the enum's
    /// default value.
    /// </summary>
    public AbVariant ChooseVariantFor(string name)
    {
        //Bail out if there's a chosen active variant
        if (manageChoosers.CurrentChoices.TryGetValue(key: name, value: out var choice))
        {
            return choice;
        }

        var overwrittenVariant = flagSystemOverwriteContainer.TryGetOverwriteVariantFor(name);
        return overwrittenVariant
            //If there's no overwritten variant use the synced one
            ?? manageExperiments.TryGetOriginalVariant(name).GetValueOrDefault();
    }

    public IAbReasonedVariantChoice ChooseReasonablyAVariantFor(string name)
    {
        //Bail out if there's a chosen active variant
        if (manageChoosers.CurrentChoices.TryGetValue(key: name, value: out var choice))
        {
            return reasonedVariantChoiceFactory.Invoke(arg1: choice, arg2: AbVariantChoiceReason.InUse);
        }

        var overwrittenVariant = flagSystemOverwriteContainer.TryGetOverwriteVariantFor(name);
        if (overwrittenVariant is not null)
        {
            return reasonedVariantChoiceFactory.Invoke(arg1: overwrittenVariant.Value, arg2: AbVariantChoiceReason.Overwrite);
        }

        //If there's no overwritten variant use the synced one
        var originalVariant = manageExperiments.TryGetOriginalVariant(name);

        // Only here is the last resort made explicit: A with reason Fallback when no synced
        // experiment has this name.
        return originalVariant is not null
            ? reasonedVariantChoiceFactory.Invoke(arg1: originalVariant.Value, arg2: AbVariantChoiceReason.Original)
            : //return default
            reasonedVariantChoiceFactory.Invoke(arg1: AbVariant.A, arg2: AbVariantChoiceReason.Fallback);
    }
}
