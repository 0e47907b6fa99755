/*
 * Supplies the two DNA-2260 implementations to the base chooser, which receives the flag system:
 * variant A yields ShowUpgradeText false, variant B true, each as a private record.
 */
using DeepL.Models.ABExperimentation;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;

namespace DeepL.ViewModels.Experiments;

/// <summary>
/// Chooses the implementation of experiment DNA-2260 from its variant.
/// </summary>
internal sealed class Dna2260Chooser(IAbFlagSystem flagSystem, ILogger logger)
    : AbStaticExperimentationChooserBase<IDna2260>(flagSystem, logger), IContainerInstance
{
    public override string Name => "DNA-2260";

    protected override IDna2260 CreateA() => new Dna2260(false);

    protected override IDna2260 CreateB() => new Dna2260(true);

    private sealed record Dna2260(bool ShowUpgradeText) : IDna2260;
}
