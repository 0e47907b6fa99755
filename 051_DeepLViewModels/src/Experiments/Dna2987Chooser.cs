/*
 * Maps the two variants of experiment DNA-2987 to fixed settings for the base chooser: CreateA
 * gives the what's-new menu off and CreateB gives it on.
 */
using DeepL.Models.ABExperimentation;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;

namespace DeepL.ViewModels.Experiments;

/// <summary>
/// Chooses the implementation of experiment DNA-2987 from its variant.
/// </summary>
internal sealed class Dna2987Chooser(IAbFlagSystem flagSystem, ILogger logger)
    : AbStaticExperimentationChooserBase<IDna2987>(flagSystem, logger), IContainerInstance
{
    public override string Name => "DNA-2987";

    protected override IDna2987 CreateA() => new Dna2987(false);

    protected override IDna2987 CreateB() => new Dna2987(true);

    /// <summary>
    /// The record is private, so callers see only IDna2987.
    /// </summary>
    private sealed record Dna2987(bool ShowWhatsNewMenu) : IDna2987;
}
