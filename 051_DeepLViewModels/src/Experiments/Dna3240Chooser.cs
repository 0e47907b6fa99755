/*
 * Maps the two variants of experiment DNA-3240 to fixed settings for the base chooser: CreateA
 * keeps saved translations out of the tabs and CreateB shows them as a tab.
 */
using DeepL.Models.ABExperimentation;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;

namespace DeepL.ViewModels.Experiments;

/// <summary>
/// Chooses the implementation of experiment DNA-3240 from its variant.
/// </summary>
internal sealed class Dna3240Chooser(IAbFlagSystem flagSystem, ILogger logger)
    : AbStaticExperimentationChooserBase<IDna3240>(flagSystem, logger), IContainerInstance
{
    public override string Name => "DNA-3240";

    protected override IDna3240 CreateA() => new Dna3240(false);

    protected override IDna3240 CreateB() => new Dna3240(true);

    /// <summary>
    /// The record is private, so callers see only IDna3240.
    /// </summary>
    private sealed record Dna3240(bool ShowSavedTranslationsAsTab) : IDna3240;
}
