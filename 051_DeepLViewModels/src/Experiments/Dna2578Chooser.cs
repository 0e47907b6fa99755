/*
 * Supplies the two DNA-2578 implementations to the base chooser, which receives the flag system:
 * variant A yields ShowNewTryProMenuItem false, variant B true, each as a private record.
 */
using DeepL.Models.ABExperimentation;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;

namespace DeepL.ViewModels.Experiments;

/// <summary>
/// Chooses the implementation of experiment DNA-2578 from its variant.
/// </summary>
internal sealed class Dna2578Chooser(IAbFlagSystem flagSystem, ILogger logger)
    : AbStaticExperimentationChooserBase<IDna2578>(flagSystem, logger), IContainerInstance
{
    public override string Name => "DNA-2578";

    protected override IDna2578 CreateA() => new Dna2578(false);

    protected override IDna2578 CreateB() => new Dna2578(true);

    private sealed record Dna2578(bool ShowNewTryProMenuItem) : IDna2578;
}
