using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using DeepL.Models.Account;

namespace DeepL.Rpc
{
    /// <summary>
    /// Configures an HttpClient: by default with the common request headers, the session cookie and
    /// performance tracking. Create gives the shared build for that configuration.
    /// </summary>
    public interface IHttpClientBuilder
    {
        IHttpClientBuilder WithoutCommonRequestHeader();

        IHttpClientBuilder WithSessionCookieForSso();

        IHttpClientBuilder WithoutSessionCookie();

        IHttpClientBuilder WithSsoCookies(Func<UserSso, IEnumerable<Cookie>> factory);

        IHttpClientBuilder WithHttpClientHandler(Action<HttpClientHandler> action);

        IHttpClientBuilder WithHttpClient(Action<HttpClient> action);

        IHttpClientBuilder WithoutPerformanceTracking();

        IHttpClientBuild Create();
    }
}
