/*
 * Maps the two variants of experiment PT-609 to a tooling service for the base chooser. CreateA
 * yields ToolingApi and CreateB yields ItaOneShot. Each is wrapped in a private record that
 * callers see only as IPt609.
 */
using DeepL.Models.ABExperimentation;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;

namespace DeepL.ViewModels.Experiments.Pt609;

/// <summary>
/// Chooses the implementation of experiment PT-609 from its variant.
/// </summary>
internal sealed class Pt609Chooser(IAbFlagSystem flagSystem, ILogger logger)
    : AbStaticExperimentationChooserBase<IPt609>(flagSystem, logger), IContainerInstance
{
    public override string Name => "PT-609";

    protected override IPt609 CreateA() => new Pt609(Models.Tooling.ToolingServiceType.ToolingApi);

    protected override IPt609 CreateB() => new Pt609(Models.Tooling.ToolingServiceType.ItaOneShot);

    private sealed record Pt609(Models.Tooling.ToolingServiceType ToolingService) : IPt609;
}
