using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;

namespace DeepL.ViewModels.Assistant;

/// <summary>
/// The assistant (the floating view beside other apps' text fields) is not part of this version's
/// parts, so there is nothing to start; the start is logged.
/// </summary>
internal sealed class AssistantListener : IAssistantListener, IContainerInstance
{
    private readonly ILogger logger;

    public AssistantListener(ILogger logger)
    {
        this.logger = logger;
    }

    public void StartAssistant() => logger.Info("Assistant: no assistant view in this version");
}
