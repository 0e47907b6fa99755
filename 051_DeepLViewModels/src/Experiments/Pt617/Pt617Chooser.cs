/*
 * Maps the two variants of experiment PT-617 to a fixed flag for the base chooser. CreateA gives
 * UseMiniDeepL false and CreateB gives it true. Each is a private record that callers see only as
 * IPt617.
 */
using DeepL.Models.ABExperimentation;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;

namespace DeepL.ViewModels.Experiments.Pt617;

/// <summary>
/// Chooses the implementation of experiment PT-617 from its variant.
/// </summary>
internal sealed class Pt617Chooser(IAbFlagSystem flagSystem, ILogger logger)
    : AbStaticExperimentationChooserBase<IPt617>(flagSystem, logger), IContainerInstance
{
    public override string Name => "PT-617";

    protected override IPt617 CreateA() => new Pt617(false);

    protected override IPt617 CreateB() => new Pt617(true);

    private sealed record Pt617(bool UseMiniDeepL) : IPt617;
}
