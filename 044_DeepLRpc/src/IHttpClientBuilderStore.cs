using DeepL.Utilities.DI;

namespace DeepL.Rpc
{
    /// <summary>
    /// One shared build per builder configuration, for the whole app.
    /// </summary>
    internal interface IHttpClientBuilderStore : IContainerInstance
    {
        IHttpClientBuild GetOrAdd(HttpClientBuilderConfiguration httpClientBuilderConfiguration);
    }
}
