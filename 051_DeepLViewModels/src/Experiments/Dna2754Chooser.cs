using DeepL.Models.ABExperimentation;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;

namespace DeepL.ViewModels.Experiments;

/// <summary>
/// Chooses the implementation of experiment DNA-2754 from its variant. No survey address is known
/// to the app, so the survey shows without one; its callers do nothing on a click until one is set.
/// </summary>
internal sealed class Dna2754Chooser(IAbFlagSystem flagSystem, ILogger logger)
    : AbStaticExperimentationChooserBase<IDna2754>(flagSystem, logger), IContainerInstance
{
    public override string Name => "DNA-2754";

    protected override IDna2754 CreateA() => new Dna2754(false, false, null);

    protected override IDna2754 CreateB() => new Dna2754(true, true, null);

    private sealed record Dna2754(bool ShowSurvey, bool ShowBubble, string? SurveyUrl) : IDna2754;
}
