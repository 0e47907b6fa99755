/*
 * Maps the two variants of experiment DNA-3112 to fixed settings for the base chooser: CreateA
 * hides the menu's upgrade option and CreateB shows it.
 */
using DeepL.Models.ABExperimentation;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;

namespace DeepL.ViewModels.Experiments;

/// <summary>
/// Chooses the implementation of experiment DNA-3112 from its variant.
/// </summary>
internal sealed class Dna3112Chooser(IAbFlagSystem flagSystem, ILogger logger)
    : AbStaticExperimentationChooserBase<IDna3112>(flagSystem, logger), IContainerInstance
{
    public override string Name => "DNA-3112";

    protected override IDna3112 CreateA() => new Dna3112(false);

    protected override IDna3112 CreateB() => new Dna3112(true);

    /// <summary>
    /// The record is private, so callers see only IDna3112.
    /// </summary>
    private sealed record Dna3112(bool ShowUpgradeOptionInMenu) : IDna3112;
}
