/*
 * Answers questions about the registered choosers, resolving their lazy list on first use.
 * ImplementedNames is computed once and cached. CurrentChoices and CurrentFlexibilities are
 * rebuilt on every read, so they include choices made since the last read.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using DeepL.Utilities.ABExperimentation;

namespace DeepL.Models.ABExperimentation;

internal class AbManageChoosers(Lazy<IReadOnlyList<IAbExperimentationChooser>> implementedChoosers) : IAbManageChoosers
{
    private IReadOnlyList<string>? implementedNames;
    public IReadOnlyList<string> ImplementedNames => implementedNames ??= DetermineImplementedNames();

    public IImmutableDictionary<string, AbVariant> CurrentChoices => implementedChoosers.Value
        .Where(ic => ic.ChosenVariant is not null)
        .ToImmutableDictionary(ic => ic.Name, ic => ic.ChosenVariant!.Value);

    /// <summary>
    /// A chooser counts as flexible when its type implements any closed form of
    /// IAbDynamicExperimentationChooser&lt;&gt;, which is found by reflection.
    /// </summary>
    public IImmutableDictionary<string, bool> CurrentFlexibilities => implementedChoosers.Value
        .ToImmutableDictionary(ic => ic.Name, ic => ic.GetType().GetInterfaces()
            .Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IAbDynamicExperimentationChooser<>)));

    private IReadOnlyList<string> DetermineImplementedNames() =>
        implementedChoosers.Value
            .Select(ic => ic.Name)
            .ToList();
}
