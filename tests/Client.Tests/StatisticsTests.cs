using System.Globalization;
using Autofac;
using DeepL.Models.App;
using DeepL.Models.Session;
using DeepL.Models.Statistics;
using DeepL.Models.Statistics.Domain;
using DeepL.Rpc.Statistics;
using DeepL.Rpc.Statistics.Resilience;
using DeepL.Utilities.Culture;
using DeepL.Utilities.Environment;
using DeepL.Utilities.Events;
using DeepL.Utilities.Logging;
using DeepL.Utilities.UiTest;
using DeepL.ViewModels.App;
using DeepL.ViewModels.Settings;
using DeepL.ViewModels.Statistics;
using Grpc.Core;
using StandIn;
using Xunit;

namespace Client.Tests;

public sealed class StatisticsTests : IDisposable
{
    private readonly string root = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
    private readonly TestLogger logger = new();
    private readonly StandInServer server = new StandInServer().Start();

    public void Dispose()
    {
        server.Dispose();
        if (Directory.Exists(root))
            Directory.Delete(root, true);
    }

    private StatisticsService Analytics => server.Service<StatisticsService>();

    /// <summary>
    /// The container as the program builds it, the statistics route pointing at the stand-in; a UI test
    /// when <paramref name="uiTestDirectory"/> is given. Retries wait no time.
    /// </summary>
    private IContainer Container(string? uiTestDirectory = null) => ContainerTests.Build(b =>
    {
        b.RegisterInstance(new AppSpecificPaths(root)).As<IAppSpecificPaths>();
        b.RegisterInstance(logger).As<ILogger>();
        b.RegisterInstance(new Settings { Address = server.HttpUrl, StatisticsRoute = $"http://127.0.0.1:{server.GrpcPort}/" }).As<ISettings>();
        // What the App adds: the culture of the UI language.
        b.RegisterInstance(new UiCulture()).As<ICurrentCultureInfo>();
        b.RegisterInstance(new UiTestManager(new UiTestEnvironment(uiTestDirectory))).As<IUiTestManager>();
        b.RegisterInstance(new PushStatisticRetryPolicy(logger) { RetrySleepDurationProvider = _ => TimeSpan.Zero }).As<IPushStatisticRetryPolicy>();
    });

    private static void WaitUntil(Func<bool> condition)
    {
        var deadline = DateTime.UtcNow.AddSeconds(20);
        while (!condition())
        {
            Assert.True(DateTime.UtcNow < deadline, "Timed out");
            Thread.Sleep(20);
        }
    }

    [Fact]
    public void APublishedStatisticArrivesConvertedWithItsEnrichedContext()
    {
        using var container = Container();
        container.Resolve<StatisticHub>();
        var history = container.Resolve<ISentStatisticPublisher>();
        container.Resolve<DeepL.Models.ABExperimentation.IAbFlagSystemOverwriteContainer>()
            .Overwrite("DNA-2260", 2260, DeepL.Utilities.ABExperimentation.AbVariant.B);

        container.Resolve<IEventAggregator>().Publish(new DocumentTranslationStatistic(
            DocumentTranslationStatisticKind.TranslationFailed,
            ViewOpenedKind.DocumentTranslation,
            new DocumentTranslationStatisticData("docx", CultureInfo.GetCultureInfo("de-DE"), DocumentTranslationStatisticErrorKind.FileSizeTooBig)));

        WaitUntil(() => history.SentStatistics.Any());
        var received = Assert.Single(Analytics.Received);
        Assert.Equal("WinDocumentTranslationFailed", received.EventId.ToString());
        Assert.Equal("docx", received.DocumentTranslationData.FileType);
        Assert.Equal("de-DE", received.DocumentTranslationData.TargetLanguage);
        Assert.Equal("fileSizeTooBig", received.DocumentTranslationData.Error);
        Assert.Equal(container.Resolve<ISessionManager>().SessionId.ToString(), received.SessionId);
        Assert.Equal("fr-FR", received.ClientInfos.InterfaceLanguage);
        Assert.Contains(received.ClientExperiments, e => e.Id == 2260 && e.Variant == 2);
        Assert.Equal(ISentStatistic.SendResponse.Ok, Assert.Single(history.SentStatistics).Response);
        Assert.Empty(logger.Errors);
    }

    [Fact]
    public void InAUiTestStatisticsAreWrittenToTheDataDirectoryInsteadOfSent()
    {
        Directory.CreateDirectory(root);
        using var container = Container(uiTestDirectory: root);
        container.Resolve<StatisticHub>();
        var history = container.Resolve<ISentStatisticPublisher>();

        container.Resolve<IEventAggregator>().Publish(new DocumentTranslationStatistic(
            DocumentTranslationStatisticKind.TranslationFailed, ViewOpenedKind.DocumentTranslation, new DocumentTranslationStatisticData("pptx")));

        WaitUntil(() => history.SentStatistics.Any());
        Assert.Contains("pptx", File.ReadAllText(Path.Combine(root, "stats.data")));
        Assert.Empty(Analytics.Received);
    }

    [Fact]
    public async Task AFailingServerIsRetriedAndThenReportedFailedInTheHistory()
    {
        using var container = Container();
        var history = container.Resolve<ISentStatisticPublisher>();
        Analytics.FailWith = StatusCode.Unavailable;

        await container.Resolve<IStatisticSenderFactory>().Create().SendStatisticImmediatelyAsync(new AppQuitStatistic());

        // The first attempt and five retries.
        Assert.Equal(6, Analytics.Attempts);
        var sent = Assert.Single(history.SentStatistics);
        Assert.Equal(ISentStatistic.SendResponse.Failed, sent.Response);
        Assert.Equal("ApplicationQuit", sent.EventName);
    }

    [Fact]
    public void AStatisticWithoutAKnownEventIdIsNotSent()
    {
        using var container = Container();
        container.Resolve<StatisticHub>();
        var history = container.Resolve<ISentStatisticPublisher>();
        var events = container.Resolve<IEventAggregator>();

        // The plan mapper knows no event for a tooltip; the quit statistic after it is sent.
        events.Publish(new DocumentTranslationPlanStatistic(DocumentTranslationPlanStatistic.Action.TooltipOpened));
        events.Publish(new AppQuitStatistic());

        WaitUntil(() => history.SentStatistics.Any());
        Assert.Equal("ApplicationQuit", Assert.Single(Analytics.Received).EventId.ToString());
        Assert.Single(history.SentStatistics);
        Assert.Contains("Unknown Statistic {Statistic}", logger.Errors);
    }

    private sealed class UiCulture : ICurrentCultureInfo
    {
        public CultureInfo CurrentCulture => CultureInfo.GetCultureInfo("fr-FR");
    }

    /// <summary>The environment of a UI test run, naming its data directory.</summary>
    private sealed class UiTestEnvironment(string? dataDirectory) : IEnvironmentVariableManager
    {
        public void SetEnvironmentVariable(string key, string value)
        {
        }

        public string GetEnvironmentVariable(string key) => key == "UITEST_DATA_DIRECTORY" ? dataDirectory! : null!;
    }
}
