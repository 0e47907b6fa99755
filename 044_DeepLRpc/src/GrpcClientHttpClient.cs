/*
 * Builds and shares configured HttpClient instances, and replaces them when the login or proxy
 * settings change. HttpClientBuilder gathers options into an immutable
 * HttpClientBuilderConfiguration record. Create hands that record to HttpClientBuilderStore, which
 * keeps one IHttpClientBuild per distinct configuration and makes it with the injected factory.
 * Each HttpClientBuild publishes its current client through a BehaviorSubject. It builds a new
 * client, with cookies, proxy, headers and optional tracking, whenever the user or proxy settings
 * change, and disposes the client it replaces.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DeepL.Models.Account;
using DeepL.Models.OptionsHandling;
using DeepL.Models.RequestHeader;
using DeepL.Rpc.Extensions;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Http;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Performance;

namespace DeepL.Rpc
{
    /// <summary>
    /// Because this is a record, two configurations with equal field values are equal, and the
    /// store uses that equality as its cache key, so the delegate fields take part in the
    /// comparison too.
    /// </summary>
    internal record HttpClientBuilderConfiguration(
        bool UseCommonRequestHeader,
        bool UseSessionCookie,
        bool UseSessionCookieSso,
        bool UsePerformanceTracking,
        Func<UserSso, IEnumerable<Cookie>>? SsoCookiesFactory,
        Action<HttpClientHandler>? HttpClientHandlerAction,
        Action<HttpClient>? HttpClientAction);

    /// <summary>
    /// Fluent builder: each With or Without call replaces the whole configuration record and
    /// returns the same builder, so calls can be chained in any order and the last call on a field
    /// wins.
    /// </summary>
    internal class HttpClientBuilder : IHttpClientBuilder
    {
        private readonly IHttpClientBuilderStore httpClientBuilderStore;
        private HttpClientBuilderConfiguration httpClientBuilderConfiguration;

        public HttpClientBuilder(IHttpClientBuilderStore httpClientBuilderStore)
        {
            this.httpClientBuilderStore = httpClientBuilderStore;
            // Defaults: common headers, plain session cookie and performance tracking on; no SSO
            // cookie and no custom hooks.
            this.httpClientBuilderConfiguration = new HttpClientBuilderConfiguration(
                UseCommonRequestHeader: true,
                UseSessionCookie: true,
                UseSessionCookieSso: false,
                UsePerformanceTracking: true,
                SsoCookiesFactory: null,
                HttpClientHandlerAction: null,
                HttpClientAction: null);
        }

        public IHttpClientBuilder WithoutCommonRequestHeader()
        {
            this.httpClientBuilderConfiguration = this.httpClientBuilderConfiguration with
            {
                UseCommonRequestHeader = false
            };

            return this;
        }

        /// <summary>
        /// SSO session cookies depend on session cookies, so this turns both on together.
        /// </summary>
        public IHttpClientBuilder WithSessionCookieForSso()
        {
            this.httpClientBuilderConfiguration = this.httpClientBuilderConfiguration with
            {
                UseSessionCookie = true,
                UseSessionCookieSso = true
            };

            return this;
        }

        /// <summary>
        /// Turning session cookies off also clears the SSO variant, so that no configuration asks
        /// for an SSO cookie without session cookies.
        /// </summary>
        public IHttpClientBuilder WithoutSessionCookie()
        {
            this.httpClientBuilderConfiguration = this.httpClientBuilderConfiguration with
            {
                UseSessionCookie = false,
                UseSessionCookieSso = false
            };

            return this;
        }

        /// <summary>
        /// The factory is called each time a client is created while the current user is a UserSso,
        /// and every cookie it yields is added to that client.
        /// </summary>
        public IHttpClientBuilder WithSsoCookies(Func<UserSso, IEnumerable<Cookie>> factory)
        {
            this.httpClientBuilderConfiguration = this.httpClientBuilderConfiguration with
            {
                SsoCookiesFactory = factory
            };

            return this;
        }

        /// <summary>
        /// The hook runs on every newly created handler, after the defaults below are set, so it
        /// can override them.
        /// </summary>
        public IHttpClientBuilder WithHttpClientHandler(Action<HttpClientHandler> action)
        {
            this.httpClientBuilderConfiguration = this.httpClientBuilderConfiguration with
            {
                HttpClientHandlerAction = action
            };

            return this;
        }

        /// <summary>
        /// The hook runs on every newly created client, after the User-Agent and common headers are
        /// added.
        /// </summary>
        public IHttpClientBuilder WithHttpClient(Action<HttpClient> action)
        {
            this.httpClientBuilderConfiguration = this.httpClientBuilderConfiguration with
            {
                HttpClientAction = action
            };

            return this;
        }

        public IHttpClientBuilder WithoutPerformanceTracking()
        {
            this.httpClientBuilderConfiguration = this.httpClientBuilderConfiguration with
            {
                UsePerformanceTracking = false
            };

            return this;
        }

        /// <summary>
        /// Builders with equal settings get the same shared IHttpClientBuild from the store, not a
        /// fresh one.
        /// </summary>
        public IHttpClientBuild Create()
        {
            return this.httpClientBuilderStore.GetOrAdd(this.httpClientBuilderConfiguration);
        }
    }

    /// <summary>
    /// Cache of client builds keyed by configuration value, so one live build serves all callers
    /// with the same options.
    /// </summary>
    internal class HttpClientBuilderStore : IHttpClientBuilderStore
    {
        private readonly Func<HttpClientBuilderConfiguration, IHttpClientBuild> httpClientBuildFactory;

        private readonly ConcurrentDictionary<HttpClientBuilderConfiguration, IHttpClientBuild> httpClientBuildStore =
            new ConcurrentDictionary<HttpClientBuilderConfiguration, IHttpClientBuild>();

        public HttpClientBuilderStore(Func<HttpClientBuilderConfiguration, IHttpClientBuild> httpClientBuildFactory)
        {
            this.httpClientBuildFactory = httpClientBuildFactory;
        }

        public IHttpClientBuild GetOrAdd(HttpClientBuilderConfiguration httpClientBuilderConfiguration)
        {
            // ConcurrentDictionary.GetOrAdd may run the factory more than once for a key under
            // concurrent calls, but only one result is stored and returned to all callers.
            return this.httpClientBuildStore.GetOrAdd(httpClientBuilderConfiguration, this.httpClientBuildFactory);
        }
    }

    /// <summary>
    /// Owns a changing HttpClient for one configuration; subscribers get the current client at once
    /// and each replacement afterwards.
    /// </summary>
    internal class HttpClientBuild : IHttpClientBuild
    {
        private readonly BehaviorSubject<HttpClient> observeHttpClient;
        public IObservable<HttpClient> ObserveHttpClient => this.observeHttpClient.AsObservable();
        /// <summary>
        /// Reads the latest client synchronously; after a rebuild this is the new client, and the
        /// previous one has been disposed.
        /// </summary>
        public HttpClient CurrentHttpClient => this.observeHttpClient.Value;

        private readonly CompositeDisposable compositeDisposable = new();

        public HttpClientBuild(
            HttpClientBuilderConfiguration configuration,
            ILoginFacade loginFacade,
            IUserProxyHandling userProxyHandling,
            ISessionCookieFactory sessionCookieFactory,
            ICommonRequestHeaderProvider commonRequestHeaderProvider,
            IDeepLUserAgentWithOS deepLUserAgentWithOs,
            IPerformanceTransactionManager performanceTransactionManager,
            ILogger logger)
        {
            // A SerialDisposable disposes its previous value each time a new one is assigned,
            // which is how replaced clients get disposed.
            var serialHttpClientDisposal = new SerialDisposable().DisposeLaterBy(compositeDisposable);

            // Seeding with Create() means a client exists as soon as the constructor runs, so
            // CurrentHttpClient never waits for a change event.
            this.observeHttpClient = (
                new BehaviorSubject<HttpClient>(Create())
            ).DisposeLaterBy(compositeDisposable);

            // Assigned once the client has been emitted, so the new client is already current
            // when the replaced one is disposed.
            this.observeHttpClient
                .Subscribe(httpClient => serialHttpClientDisposal.Disposable = httpClient)
                .DisposeLaterBy(compositeDisposable);

            (
                Observable.Merge(
                        loginFacade.ObserveUserChanges
                            .Where(_ => configuration.UseSessionCookie)
                            .SelectUnit(),
                        userProxyHandling.ObserveChange
                    )
                    .Select(_ => Create())
            ).Subscribe(this.observeHttpClient).DisposeLaterBy(compositeDisposable);

            // Runs once for the seed, then again on every proxy change, and on every user change
            // only when UseSessionCookie is set; with it off, login changes keep the old client.
            HttpClient Create()
            {
                // A fresh container per client, so cookies of a previous user never carry over
                // into the rebuilt client.
                var cookieContainer = new CookieContainer();

                // A session cookie is only added for a logged-in user; logged out, the client
                // starts with no session cookie.
                if (configuration.UseSessionCookie
                    && loginFacade.CurrentUser.IsLoggedIn)
                {
                    cookieContainer.Add(
                        (
                            configuration.UseSessionCookieSso
                                ? sessionCookieFactory.CreateSessionCookieForSso()
                                : sessionCookieFactory.CreateSessionCookie()
                        ).ToNetCookie());
                }

                // Independent of UseSessionCookie: extra SSO cookies are added whenever a factory
                // is configured and the current user is an SSO user.
                if (configuration.SsoCookiesFactory != null
                    && loginFacade.CurrentUser is UserSso userSso)
                {
                    foreach (Cookie cookie in configuration.SsoCookiesFactory(userSso))
                    {
                        cookieContainer.Add(cookie);
                    }
                }

                WebProxy? proxy = useProxy();
                // UseDefaultCredentials sends the process user's credentials when a server or
                // proxy asks for them; a null proxy leaves the handler's default proxy behaviour.
                var clientHandler = new HttpClientHandler
                {
                    UseCookies = true,
                    UseDefaultCredentials = true,
                    CookieContainer = cookieContainer,
                    Proxy = proxy
                };

                // With tracking on, the handler is wrapped by the transaction manager's delegating
                // handler, so every request goes through it first.
                HttpClient client = configuration.UsePerformanceTracking
                    ? new HttpClient(performanceTransactionManager.DelegateHandler(clientHandler))
                    : new HttpClient(clientHandler);

                HttpRequestHeaders headers = client.DefaultRequestHeaders;
                // User-Agent is set on every client, even when common headers are turned off.
                headers.Add(RequestHeaderNames.UserAgent, deepLUserAgentWithOs.WithOS);

                if (configuration.UseCommonRequestHeader)
                {
                    foreach (KeyValuePair<string, string> header in commonRequestHeaderProvider.GetCommonRequestHeaders())
                    {
                        headers.Add(header.Key, header.Value);
                    }
                }

                // Both hooks run last, so their changes take precedence over everything set above.
                configuration.HttpClientHandlerAction?.Invoke(clientHandler);
                configuration.HttpClientAction?.Invoke(client);

                return client;
            }

            WebProxy? useProxy()
            {
                // A proxy is only built when the settings are applicable; new Uri throws if the
                // built server string is not a valid URI, and Create then fails with it.
                var proxy = userProxyHandling.AreSettingsApplyable()
                    ? new WebProxy
                    {
                        Address = new
                        Uri(userProxyHandling.BuildProxyServerString(true))
                    }
                    : null;

                if (proxy != null)
                {
                    logger.Info("Using webproxy for http request handler '{ProxyAddress}'", proxy.Address);
                }
                else
                {
                    logger.Info("No webproxy for http request handler in use");
                }

                return proxy;
            }
        }

        /// <summary>
        /// Disposing tears down the subscriptions and the subject, and with the serial disposable
        /// the current client, so a disposed build publishes nothing further.
        /// </summary>
        public void Dispose()
        {
            this.compositeDisposable.Dispose();
        }
    }
}
