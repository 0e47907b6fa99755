using System;
using System.Net.Http;

namespace DeepL.Rpc
{
    /// <summary>
    /// The HttpClient of one builder configuration, replaced whenever the user or the proxy settings
    /// change.
    /// </summary>
    public interface IHttpClientBuild : IDisposable
    {
        IObservable<HttpClient> ObserveHttpClient { get; }

        HttpClient CurrentHttpClient { get; }
    }
}
