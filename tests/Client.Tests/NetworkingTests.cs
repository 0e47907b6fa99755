/*
 * Runs the networking services from the program's container against a local test server that
 * answers HTTP and gRPC. Covered are account sign-in and mapping, failure when the server is gone,
 * HTTP clients carrying the session cookie and proxy, the gRPC proxy environment variable, gRPC
 * logging, performance transactions per call, and PDF consent saved to the account. Each test gets
 * a fresh folder and its own started server. A test can build a container against a second server
 * and dispose that server to make calls fail. The class runs without parallelization because one
 * test changes a process-wide environment variable.
 */
using System.Net;
using System.Net.Http;
using Autofac;
using DeepL.Models.Account;
using DeepL.Models.App;
using DeepL.Models.Oidc;
using DeepL.Models.Oidc.Api;
using DeepL.Models.OptionsHandling;
using DeepL.Persistence;
using DeepL.Persistence.Option.Entities;
using DeepL.Rpc;
using DeepL.Utilities.Environment;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Performance;
using DeepL.Utilities.Sentry.Performance.NoOp;
using DeepL.ViewModels.App;
using DeepL.ViewModels.Settings;
using StandIn;
using Xunit;

namespace Client.Tests;

/// <summary>Runs alone: the gRPC proxy variable is read by every channel of the process.</summary>
[CollectionDefinition(nameof(ProcessEnvironment), DisableParallelization = true)]
public class ProcessEnvironment;

/// <summary>
/// The Collection attribute places this class in ProcessEnvironment, whose definition disables
/// parallel runs.
/// </summary>
[Collection(nameof(ProcessEnvironment))]
public sealed class NetworkingTests : IDisposable
{
    private readonly string root = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// The server is started for each test instance and disposed with it in Dispose.
    /// </summary>
    private readonly StandInServer server = new StandInServer().Start();

    public void Dispose()
    {
        server.Dispose();
        if (Directory.Exists(root))
            Directory.Delete(root, true);
    }

    /// <summary>The container as the program builds it, its routes at the stand-in server.</summary>
    private IContainer Container(StandInServer? at = null, Action<ContainerBuilder>? extra = null) => ContainerTests.Build(b =>
    {
        at ??= server;
        // extra runs before the defaults below. Because Autofac resolves the last registration,
        // extra cannot override the paths, logger or settings, but it can add other services such
        // as the performance manager.
        extra?.Invoke(b);
        b.RegisterInstance(new AppSpecificPaths(root)).As<IAppSpecificPaths>();
        b.RegisterInstance(new TestLogger()).As<ILogger>();
        // Both the HTTP address and the account gRPC route point at the chosen server, so a
        // disposed server makes both kinds of call fail.
        b.RegisterInstance(new Settings { Address = at.HttpUrl, AccountServiceRoute = $"http://127.0.0.1:{at.GrpcPort}/" })
            .As<ISettings>();
    });

    private static void UseProxy(IContainer container, ProxyProtocolScheme scheme)
    {
        // The proxy is changed on the repository's in-memory entity. Tests call this before
        // creating the HTTP client or the channel provider that read these options.
        Options options = container.Resolve<IRepository<Options>>().Entity;
        options.UseProxy = true;
        options.ProxyProtocolScheme = scheme;
        options.ProxyHost = "proxy.test";
        options.ProxyPort = 3128;
    }

    [Fact]
    public async Task SignInFetchesTheStandInAccountAndMapsIt()
    {
        // The JSON holds an active trial Teams subscription with two upgrades. The assertions show
        // how each enum string maps. The translator product's beta suffix is not kept in the
        // mapped value, while the API upgrade keeps its own.
        server.Service<AccountService>().SetAccount("""
            {"uuid": "6f1c2a54-1f7e-4c38-9b43-0a4f3d7f2e11", "name": "Ann", "email": "ann@example.invalid",
             "subscription": {"subscriptionType": "SUBSCRIPTION_TYPE_TEAMS",
                              "product": "PRODUCT_DeepL_TRANSLATOR_UNLIMITED_MONTHLY_BILLING_BETA",
                              "status": "SUBSCRIPTION_STATUS_ACTIVE_TRIAL",
                              "availableUpgrades": [{"product": "PRODUCT_DeepL_WRITE_UNLIMITED_MONTHLY_BILLING"},
                                                    {"product": "PRODUCT_DeepL_API_CHARACTER_USAGE_ANNUAL_BILLING_BETA"}]}}
            """);
        using IContainer container = Container();
        var login = container.Resolve<LoginFacade>();
        var features = new List<UserFeatures>();
        // Subscribing before sign-in captures the feature change that sign-in publishes.
        using var _ = container.Resolve<ICurrentUserFeatures>().ObserveUserFeatureChanges.Subscribe(features.Add);
        Assert.True(login.CurrentUser.IsAnonymous);

        LoginResult result = await login.LoginAsync();

        Assert.False(result.IsError);
        AccountInformation account = Assert.IsType<AccountUser>(login.CurrentUser).AccountInformation;
        Assert.Equal(Guid.Parse("6f1c2a54-1f7e-4c38-9b43-0a4f3d7f2e11"), account.UserId);
        Assert.Equal(AccountSubscriptionType.Teams, account.AccountSubscriptionType);
        Assert.Equal(SubscriptionStatus.ActiveTrial, account.SubscriptionStatus);
        Assert.Equal(AccountProduct.DeepLTranslatorUnlimitedMonthlyBilling, account.AccountProduct);
        Assert.Equal([AccountProduct.DeepLWriteUnlimitedMonthlyBilling, AccountProduct.DeepLApiCharacterUsageAnnualBillingBeta],
            account.AvailableUpgrades);
        // An active trial gives the translator the Trial service level, and sign-in publishes
        // exactly one features change.
        Assert.Equal(UserFeaturesServiceLevel.Trial, Assert.Single(features).Translator.ServiceLevel);
    }

    [Fact]
    public async Task AnAccountWithoutValidUuidOrSubscriptionIsFreeWithEmptyId()
    {
        // The uuid unknown does not parse as a Guid and no subscription is given, so every mapped
        // field falls back to its empty or default value.
        server.Service<AccountService>().SetAccount("""{"uuid": "unknown", "name": "Bo"}""");
        using IContainer container = Container();

        AccountInformation account = await container.Resolve<IAccountInformationProvider>().GetAccountInformationAsync();

        Assert.Equal(Guid.Empty, account.UserId);
        Assert.Equal(AccountSubscriptionType.Free, account.AccountSubscriptionType);
        Assert.Equal(AccountProduct.Unknown, account.AccountProduct);
        Assert.Equal(SubscriptionStatus.Unknown, account.SubscriptionStatus);
    }

    [Fact]
    public async Task AFailedSignInLeavesTheUserSignedOut()
    {
        // This server is started only to supply ports for the container. It is disposed before the
        // call, so the call finds nothing listening.
        var stopped = new StandInServer().Start();
        using IContainer container = Container(stopped);
        var login = container.Resolve<LoginFacade>();
        stopped.Dispose();

        LoginResult result = await login.LoginAsync();

        // The failure is reported as LoginError.Other, and CurrentUser stays anonymous.
        Assert.Equal(LoginError.Other, result.Error);
        Assert.True(login.CurrentUser.IsAnonymous);
        // After the failed sign-in, the stored access token is the empty string.
        Assert.Equal(string.Empty, container.Resolve<ICurrentIdentity>().GetAccessTokenWithoutRefresh().AccessToken);
    }

    [Fact]
    public async Task HttpClientFromTheBuilderCarriesTheSessionCookieAndTheProxy()
    {
        using IContainer container = Container();
        // Signing in first provides the access token that the cookie must carry.
        await container.Resolve<LoginFacade>().LoginAsync();
        UseProxy(container, ProxyProtocolScheme.Http);
        HttpClientHandler? handler = null;

        using IHttpClientBuild build = container.Resolve<Func<IHttpClientBuilder>>()()
            .WithHttpClientHandler(h => handler = h).Create();

        Assert.NotNull(build.CurrentHttpClient);
        // The cookie is looked up for the server's address. Exactly one cookie, dl_session, must
        // be present, with the access token as its value.
        Cookie cookie = Assert.Single(handler!.CookieContainer.GetCookies(new Uri(server.HttpUrl)));
        Assert.Equal("dl_session", cookie.Name);
        Assert.Equal(container.Resolve<ICurrentIdentity>().GetAccessTokenWithoutRefresh().AccessToken, cookie.Value);
        // With the Http scheme, the proxy address is built from ProxyHost and ProxyPort as an http
        // URI.
        Assert.Equal(new Uri("http://proxy.test:3128"), ((WebProxy) handler.Proxy!).Address);
    }

    [Fact]
    public void GrpcProxyVariableIsSetAndRestored()
    {
        var environment = new EnvironmentVariableManager();
        // The previous value is kept so the finally block can put it back even if an assertion
        // fails.
        string before = environment.GetEnvironmentVariable("https_proxy");
        environment.SetEnvironmentVariable("https_proxy", "http://before.test:1");
        try
        {
            using (IContainer container = Container())
            {
                UseProxy(container, ProxyProtocolScheme.Https);
                container.Resolve<IGrpcChannelProvider>();
                Assert.Equal("https://proxy.test:3128", environment.GetEnvironmentVariable("https_proxy"));
            }

            // Once the container is disposed, the value set before the container was built is back
            // in place.
            Assert.Equal("http://before.test:1", environment.GetEnvironmentVariable("https_proxy"));
        }
        finally
        {
            environment.SetEnvironmentVariable("https_proxy", before);
        }
    }

    [Fact]
    public void GrpcWarningsAndErrorsKeepTheirExceptionInTheLog()
    {
        using IContainer container = Container();
        // A real Logger writing into root is used instead of the container's TestLogger, so the
        // log file can be read.
        var logger = new DeepL.Utilities.Logging.Logger(new LogFolder(root));
        var grpcLogger = new GrpcToSerilogLogger(logger, new EnvironmentVariableManager(),
            container.Resolve<IReadDeveloperOptions>());

        grpcLogger.Warning(new InvalidOperationException("channel broke"), "Channel state changed");
        grpcLogger.Error(new TimeoutException("no answer"), "Call failed");
        // The logger is disposed before the file is read, so both entries have been written by
        // then.
        logger.Dispose();

        string log = File.ReadAllText(Directory.GetFiles(root, "deepl*.log").Single());
        // The exception's type and message must both appear in the file, showing the exception is
        // logged along with the text.
        Assert.Contains("System.InvalidOperationException: channel broke", log);
        Assert.Contains("System.TimeoutException: no answer", log);
    }

    [Fact]
    public async Task EachGrpcCallIsMeasuredWithItsOutcome()
    {
        // The same MeasuredCalls instance is registered in both containers, so both calls finish
        // into one list in order.
        var performance = new MeasuredCalls();
        var stopped = new StandInServer().Start();
        using IContainer container = Container(extra: b => b.RegisterInstance(performance).As<IPerformanceTransactionManager>());
        using IContainer unreachable = Container(stopped, b => b.RegisterInstance(performance).As<IPerformanceTransactionManager>());
        stopped.Dispose();

        // The interceptor finishes a transaction in a continuation of the call, which may run after the caller's.
        await container.Resolve<IAccountInformationProvider>().GetAccountInformationAsync();
        // SpinUntil waits up to 5 seconds. The lock matches the one in Transaction.Finish, which
        // can run on another thread.
        SpinWait.SpinUntil(() => { lock (performance.Finished) return performance.Finished.Count == 1; }, TimeSpan.FromSeconds(5));
        // The call to the disposed server throws RpcException. Its transaction carries the same
        // gRPC method path and finishes as Unavailable.
        await Assert.ThrowsAsync<Grpc.Core.RpcException>(() => unreachable.Resolve<IAccountInformationProvider>().GetAccountInformationAsync());
        SpinWait.SpinUntil(() => { lock (performance.Finished) return performance.Finished.Count == 2; }, TimeSpan.FromSeconds(5));
        Assert.Equal(
            [("/deepl.pb.account.AccountService/GetAccountInformation", PerformanceTransactionStatusCode.Ok),
             ("/deepl.pb.account.AccountService/GetAccountInformation", PerformanceTransactionStatusCode.Unavailable)],
            performance.Finished);
    }

    /// <summary>Keeps each finished transaction's name and status.</summary>
    private sealed class MeasuredCalls : IPerformanceTransactionManager
    {
        /// <summary>
        /// Status is nullable because Finish accepts a missing status.
        /// </summary>
        public List<(string Name, PerformanceTransactionStatusCode? Status)> Finished { get; } = [];
        public IPerformanceTransaction AppTimeToInteractTransaction => throw new NotSupportedException();
        public IPerformanceTransaction AppStartTransaction => throw new NotSupportedException();
        /// <summary>
        /// Each transaction records the name it was started with. The operation is not kept.
        /// </summary>
        public IPerformanceTransaction StartTransaction(string name, string operation) => new Transaction(name, Finished);
        /// <summary>
        /// HTTP requests pass through a no-op handler, so only gRPC calls reach Finished.
        /// </summary>
        public DelegatingHandler DelegateHandler(HttpMessageHandler original) => new NoOpDelegatingHandler(original);

        private sealed class Transaction(string name, List<(string, PerformanceTransactionStatusCode?)> finished) : IPerformanceTransaction
        {
            public void Finish(PerformanceTransactionStatusCode? status = null)
            {
                lock (finished)
                    finished.Add((name, status));
            }

            /// <summary>
            /// Any exception is recorded as UnknownError, whatever its type.
            /// </summary>
            public void Finish(Exception ex) => Finish(PerformanceTransactionStatusCode.UnknownError);
            public IPerformanceTransactionSpan StartSpan(string operation) => throw new NotSupportedException();
            public void Dispose() { }
        }
    }

    private sealed class LogFolder(string directory) : ILogFileProvider
    {
        public string LogDirectory { get; } = directory;
        /// <summary>
        /// LogFileNames lists the directory's files each time it is read.
        /// </summary>
        public string[] LogFileNames => Directory.GetFiles(LogDirectory);
    }

    /// <summary>
    /// Answers the PDF privacy notice as ConfirmSaved and the save confirmation as Continue. The
    /// remaining notices return their default values.
    /// </summary>
    private sealed class SavingPdfNotice : DeepL.ViewModels.DocumentTranslation.Pdf.IDisplayPdfNotice
    {
        public DeepL.ViewModels.DocumentTranslation.Pdf.PdfNoticeResponse ShowDataPrivacyNotice() => DeepL.ViewModels.DocumentTranslation.Pdf.PdfNoticeResponse.ConfirmSaved;
        public DeepL.ViewModels.DocumentTranslation.Pdf.PdfSaveConfirmationResponse ShowSaveConfirmation() => DeepL.ViewModels.DocumentTranslation.Pdf.PdfSaveConfirmationResponse.Continue;
        public void ShowPdfTeamRestrictionNotice() { }
        public DeepL.ViewModels.DocumentTranslation.Pdf.PdfTeamAdminRestrictionResponse ShowPdfTeamAdminRestrictionNotice() => default;
        public DeepL.ViewModels.DocumentTranslation.Pdf.PdfWrittenAuthorizationRequiredResponse ShowPdfWrittenAuthorizationRequiredNotice() => default;
    }

    [Fact]
    public async Task APdfConsentSavedBySignedInUserIsKeptByTheAccountAndNotAskedAgain()
    {
        using IContainer container = Container(extra: b => b.RegisterInstance(new SavingPdfNotice()).As<DeepL.ViewModels.DocumentTranslation.Pdf.IDisplayPdfNotice>());
        await container.Resolve<LoginFacade>().LoginAsync();
        var pdf = container.Resolve<DeepL.ViewModels.DocumentTranslation.Pdf.PdfDocumentTranslateViewModel>();

        // The first request shows the notice and returns ConfirmedOnce. After the consent is saved
        // to the account, the server holds it and a second request needs no confirmation.
        Assert.Equal(DeepL.Models.DocumentTranslation.Pdf.AskForConfirmationResult.ConfirmedOnce, await pdf.AskUserForDataPrivacyConfirm());
        await pdf.SavePdfFeatureAccountConsentAsync();

        Assert.True(server.Service<AccountService>().PdfConsent);
        Assert.Equal(DeepL.Models.DocumentTranslation.Pdf.AskForConfirmationResult.NoNeedToConfirm, await pdf.AskUserForDataPrivacyConfirm());
    }
}
