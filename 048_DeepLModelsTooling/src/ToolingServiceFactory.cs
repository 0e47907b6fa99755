/*
 * Builds and caches IToolingService instances, keyed by the pair of service types chosen for
 * language detection and for rewriting. Create fills the dictionary the first time a pair is
 * requested and returns the same instance on later calls. CreateImpl maps ItaOneShot to the
 * interactive text client and every other value to the tooling API client. The interactive client
 * is resolved only when a pair names ItaOneShot, while the tooling API client is resolved for
 * every new pair because translation always uses it.
 */
using DeepL.Models.Tooling.Features;
using DeepL.Utilities.DI;

namespace DeepL.Models.Tooling;

internal sealed class ToolingServiceFactory : IToolingServiceFactory, IContainerInstance
{
    /// <summary>
    /// Order within the pair matters: (ToolingApi, ItaOneShot) and (ItaOneShot, ToolingApi) are
    /// separate entries holding separate services.
    /// </summary>
    private readonly IDictionary<(ToolingServiceType LanguageDetectionServiceType, ToolingServiceType WriteServiceType), IToolingService> serviceCache = new Dictionary<(ToolingServiceType LanguageDetectionServiceType, ToolingServiceType WriteServiceType), IToolingService>();

    #region Initialization

    public required Lazy<IInteractiveTextClient> InteractiveTextClient { get; init; }
    public required Lazy<IToolingApiClient> ToolingApiClient { get; init; }

    #endregion

    public IToolingService Create(ToolingServiceType languageDetectionServiceType, ToolingServiceType writeServiceType)
    {
        // A pair seen before skips CreateImpl, so repeated calls with the same pair share one
        // instance.
        if (!serviceCache.ContainsKey((languageDetectionServiceType, writeServiceType)))
            serviceCache[(languageDetectionServiceType, writeServiceType)] = CreateImpl(languageDetectionServiceType, writeServiceType);

        return serviceCache[(languageDetectionServiceType, writeServiceType)];
    }
    private IToolingService CreateImpl(ToolingServiceType languageDetectionServiceType, ToolingServiceType writeServiceType)
    {
        // Any value other than ItaOneShot, including an undefined cast value, falls through to the
        // tooling API client.
        ITextLanguageDetector languageDetector = languageDetectionServiceType switch
        {
            ToolingServiceType.ItaOneShot => InteractiveTextClient.Value,
            _ => ToolingApiClient.Value
        };
        IWriteRequester writeRequester = writeServiceType switch
        {
            ToolingServiceType.ItaOneShot => InteractiveTextClient.Value,
            _ => ToolingApiClient.Value
        };

        // Translation only exists on the tooling API.
        return new ToolingService(languageDetector, writeRequester, ToolingApiClient.Value);
    }
}
