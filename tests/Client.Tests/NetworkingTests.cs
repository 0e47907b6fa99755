using System.Collections.Immutable;
using System.Net;
using System.Net.Http;
using System.Reactive;
using System.Reactive.Linq;
using DeepL.Models.Account;
using DeepL.Models.App;
using DeepL.Models.Oidc;
using DeepL.Models.Oidc.Api;
using DeepL.Models.OptionsHandling;
using DeepL.Models.RequestHeader;
using DeepL.Rpc;
using DeepL.Rpc.Oidc;
using DeepL.Utilities.Environment;
using DeepL.Utilities.Sentry.Performance.NoOp;
using DeepL.ViewModels.Routing;
using DeepL.ViewModels.Settings;
using StandIn;
using Xunit;

namespace Client.Tests;

/// <summary>Runs alone: the gRPC proxy variable it sets is read by every channel of the process.</summary>
[CollectionDefinition(nameof(ProcessEnvironment), DisableParallelization = true)]
public class ProcessEnvironment;

[Collection(nameof(ProcessEnvironment))]
public class NetworkingTests
{
    [Fact]
    public async Task SignInFetchesTheStandInAccountAndMapsIt()
    {
        using var server = new StandInServer().Start();
        server.Service<AccountService>().SetAccount("""
            {"uuid": "6f1c2a54-1f7e-4c38-9b43-0a4f3d7f2e11", "name": "Ann", "email": "ann@example.invalid",
             "subscription": {"subscriptionType": "SUBSCRIPTION_TYPE_TEAMS",
                              "product": "PRODUCT_DeepL_TRANSLATOR_UNLIMITED_MONTHLY_BILLING_BETA",
                              "status": "SUBSCRIPTION_STATUS_ACTIVE_TRIAL",
                              "availableUpgrades": [{"product": "PRODUCT_DeepL_WRITE_UNLIMITED_MONTHLY_BILLING"},
                                                    {"product": "PRODUCT_DeepL_API_CHARACTER_USAGE_ANNUAL_BILLING_BETA"}]}}
            """);
        var app = new App(server, new ProxySetting(false));
        var features = new List<UserFeatures>();
        using var _ = app.CurrentUserFeatures.ObserveUserFeatureChanges.Subscribe(features.Add);
        Assert.True(app.Login.CurrentUser.IsAnonymous);

        LoginResult result = await app.Login.LoginAsync();

        Assert.False(result.IsError);
        var account = Assert.IsType<AccountUser>(app.Login.CurrentUser).AccountInformation;
        Assert.Equal(Guid.Parse("6f1c2a54-1f7e-4c38-9b43-0a4f3d7f2e11"), account.UserId);
        Assert.Equal(AccountSubscriptionType.Teams, account.AccountSubscriptionType);
        Assert.Equal(SubscriptionStatus.ActiveTrial, account.SubscriptionStatus);
        Assert.Equal(AccountProduct.DeepLTranslatorUnlimitedMonthlyBilling, account.AccountProduct);
        Assert.Equal([AccountProduct.DeepLWriteUnlimitedMonthlyBilling, AccountProduct.DeepLApiCharacterUsageAnnualBillingBeta],
            account.AvailableUpgrades);
        Assert.Equal(UserFeaturesServiceLevel.Trial, Assert.Single(features).Translator.ServiceLevel);
    }

    [Fact]
    public async Task AnAccountWithoutValidUuidOrSubscriptionIsFreeWithEmptyId()
    {
        using var server = new StandInServer().Start();
        server.Service<AccountService>().SetAccount("""{"uuid": "unknown", "name": "Bo"}""");

        AccountInformation account = await new App(server, new ProxySetting(false)).Accounts.GetAccountInformationAsync();

        Assert.Equal(Guid.Empty, account.UserId);
        Assert.Equal(AccountSubscriptionType.Free, account.AccountSubscriptionType);
        Assert.Equal(AccountProduct.Unknown, account.AccountProduct);
        Assert.Equal(SubscriptionStatus.Unknown, account.SubscriptionStatus);
    }

    [Fact]
    public async Task AFailedSignInLeavesTheUserSignedOut()
    {
        var server = new StandInServer().Start();
        var app = new App(server, new ProxySetting(false));
        server.Dispose();

        LoginResult result = await app.Login.LoginAsync();

        Assert.Equal(LoginError.Other, result.Error);
        Assert.True(app.Login.CurrentUser.IsAnonymous);
        Assert.Equal(string.Empty, app.Identity.GetAccessTokenWithoutRefresh().AccessToken);
    }

    [Fact]
    public async Task HttpClientFromTheBuilderCarriesTheSessionCookieAndTheProxy()
    {
        using var server = new StandInServer().Start();
        var app = new App(server, new ProxySetting(true));
        await app.Login.LoginAsync();
        HttpClientHandler? handler = null;

        using IHttpClientBuild build = app.HttpClientBuilder().WithHttpClientHandler(h => handler = h).Create();

        Assert.NotNull(build.CurrentHttpClient);
        Cookie cookie = Assert.Single(handler!.CookieContainer.GetCookies(new Uri(server.HttpUrl)));
        Assert.Equal("dl_session", cookie.Name);
        Assert.Equal(app.Identity.GetAccessTokenWithoutRefresh().AccessToken, cookie.Value);
        Assert.Equal(new Uri("http://proxy.test:3128"), ((WebProxy) handler.Proxy!).Address);
    }

    [Fact]
    public void GrpcProxyVariableIsSetAndRestored()
    {
        var environment = new EnvironmentVariableManager();
        string? before = environment.GetEnvironmentVariable("https_proxy");
        environment.SetEnvironmentVariable("https_proxy", "http://before.test:1");
        try
        {
            using (new GrpcProxyInitializer(new ProxySetting(true, ProxyProtocolScheme.Https), environment, new TestLogger()))
            {
                Assert.Equal("https://proxy.test:3128", environment.GetEnvironmentVariable("https_proxy"));
            }

            Assert.Equal("http://before.test:1", environment.GetEnvironmentVariable("https_proxy"));
        }
        finally
        {
            environment.SetEnvironmentVariable("https_proxy", before!);
        }
    }

    /// <summary>The networking classes joined as the program joins them, on the stand-in server.</summary>
    private sealed class App
    {
        public App(StandInServer server, IUserProxyHandling proxy)
        {
            var logger = new TestLogger();
            var settings = new Settings { Address = server.HttpUrl, AccountServiceRoute = $"http://127.0.0.1:{server.GrpcPort}/" };
            var environment = new EnvironmentVariableManager();
            var performance = new NoOpPerformanceTransactionManager();
            var headers = new CommonRequestHeaderProvider(new TestAppInfo());
            var channels = new GrpcChannelProvider(
                new GrpcProxyInitializer(proxy, environment, logger),
                new GrpcToSerilogLogger(logger, environment, new TestDeveloperOptions()),
                new GrpcPerformanceInterceptor(performance));
            var currentUser = new CurrentUser();
            Accounts = new AccountInformationProvider(new RoutesConfig(settings),
                new GrpcClientBaseContext(() => new CallContext(logger, headers, Identity), channels));
            Login = new LoginFacade(currentUser, Identity, Accounts, logger);
            CurrentUserFeatures = new CurrentUserFeatures(currentUser);
            var store = new HttpClientBuilderStore(configuration => new HttpClientBuild(configuration, Login, proxy,
                new SessionCookieFactory(Identity, settings), headers, new DeepL.ViewModels.Translator.Browser.DeepLUserAgent(new TestAppInfo()),
                performance, logger));
            HttpClientBuilder = () => new HttpClientBuilder(store);
        }

        public CurrentIdentity Identity { get; } = new();
        public IAccountInformationProvider Accounts { get; }
        public LoginFacade Login { get; }
        public ICurrentUserFeatures CurrentUserFeatures { get; }
        public Func<IHttpClientBuilder> HttpClientBuilder { get; }
    }

    private sealed class ProxySetting(bool use, ProxyProtocolScheme scheme = ProxyProtocolScheme.Http) : IUserProxyHandling
    {
        public IObservable<Unit> ObserveChange => Observable.Never<Unit>();
        public ProxyProtocolScheme ProtocolScheme => scheme;
        public bool AreSettingsApplyable() => use;
        public string BuildProxyServerString(bool withScheme) =>
            withScheme ? $"{scheme.ToString().ToLowerInvariant()}://proxy.test:3128" : "proxy.test:3128";
    }

    private sealed class TestDeveloperOptions : IReadDeveloperOptions
    {
        public IObservable<Unit> ObserveChanges => Observable.Never<Unit>();
        public TimeSpan AbExperimentsUpdateInterval => TimeSpan.Zero;
        public bool GrpcDebugLogging => false;
        public int QuickTranslateProMaxCharacterCount => 0;
        public string TestBrowserAuthentication => "";
        public ImmutableList<Tuple<string, string>> TranslatorUrlQueryParameters => [];
    }

    private sealed class TestAppInfo : IAppInfo
    {
        public string AppName => "Client";
        public Version Version => new(1, 0);
        public string SemanticVersion => "1.0.0";
        public string OsVersion => "Linux";
        public string OSVersion => OsVersion;
        public Version EnvironmentVersion => Environment.Version;
        public Guid InstanceId { get; } = Guid.NewGuid();
    }
}
