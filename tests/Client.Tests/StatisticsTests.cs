/*
 * Sends statistics the program publishes through its real container to the gRPC statistics service
 * of a StandInServer started for each test. The tests check how a statistic is converted and
 * enriched with session, UI language, experiments and user values. They also check writing to a
 * file in a UI test, retries, unknown statistics, and the order of events from program actions.
 * Most tests resolve StatisticHub so that published statistics get forwarded, then poll with
 * WaitUntil, because sending runs asynchronously.
 */
using System.Globalization;
using Autofac;
using DeepL.Models.Account;
using DeepL.Models.App;
using DeepL.Models.DocumentTranslation;
using DeepL.Models.DocumentTranslation.Formality;
using DeepL.Models.Session;
using DeepL.Models.Statistics;
using DeepL.Models.Statistics.Domain;
using DeepL.Models.Translator;
using DeepL.Rpc.Statistics;
using DeepL.Rpc.Statistics.Resilience;
using DeepL.Utilities.Culture;
using DeepL.Utilities.Environment;
using DeepL.Utilities.Events;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Shell;
using DeepL.Utilities.UiTest;
using DeepL.ViewModels.App;
using DeepL.ViewModels.Clipboard;
using DeepL.ViewModels.ContextualPopup.Display;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.DocumentTranslation;
using DeepL.ViewModels.MainWindow;
using DeepL.ViewModels.QuickTranslate;
using DeepL.ViewModels.QuickTranslate.Statistics;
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
    /// <summary>
    /// Started per test instance and disposed in Dispose, so no test sees another's received
    /// statistics.
    /// </summary>
    private readonly StandInServer server = new StandInServer().Start();

    public void Dispose()
    {
        server.Dispose();
        if (Directory.Exists(root))
            Directory.Delete(root, true);
    }

    /// <summary>
    /// The service records what arrives (Received), counts calls (Attempts) and can be made to fail
    /// (FailWith).
    /// </summary>
    private StatisticsService Analytics => server.Service<StatisticsService>();

    /// <summary>
    /// The container as the program builds it, the statistics route pointing at the stand-in; a UI test
    /// when <paramref name="uiTestDirectory"/> is given. Retries wait no time.
    /// </summary>
    private IContainer Container(string? uiTestDirectory = null, Action<ContainerBuilder>? extra = null) => ContainerTests.Build(b =>
    {
        b.RegisterInstance(new AppSpecificPaths(root)).As<IAppSpecificPaths>();
        b.RegisterInstance(logger).As<ILogger>();
        // The same gRPC address serves the statistics, account and document translation routes;
        // Address is the server's HTTP URL.
        var grpc = $"http://127.0.0.1:{server.GrpcPort}/";
        b.RegisterInstance(new Settings { Address = server.HttpUrl, StatisticsRoute = grpc, AccountServiceRoute = grpc, DocTransRoute = grpc }).As<ISettings>();
        // What the App adds: the culture of the UI language.
        b.RegisterInstance(new UiCulture()).As<ICurrentCultureInfo>();
        // With no directory the variable reads as null, which is a normal run that sends
        // statistics.
        b.RegisterInstance(new UiTestManager(new UiTestEnvironment(uiTestDirectory))).As<IUiTestManager>();
        // Retries wait zero time, so all six attempts in the failure test finish at once.
        b.RegisterInstance(new PushStatisticRetryPolicy(logger) { RetrySleepDurationProvider = _ => TimeSpan.Zero }).As<IPushStatisticRetryPolicy>();
        // The extra registrations come after the defaults above.
        extra?.Invoke(b);
    });

    /// <summary>
    /// Polls every 20 ms for up to 20 seconds and fails the test with "Timed out" once the deadline
    /// passes.
    /// </summary>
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
        // Overwrites flag 2260 with variant B; it must arrive in ClientExperiments with variant
        // number 2.
        container.Resolve<DeepL.Models.ABExperimentation.IAbFlagSystemOverwriteContainer>()
            .Overwrite("DNA-2260", 2260, DeepL.Utilities.ABExperimentation.AbVariant.B);

        container.Resolve<IEventAggregator>().Publish(new DocumentTranslationStatistic(
            DocumentTranslationStatisticKind.TranslationFailed,
            ViewOpenedKind.DocumentTranslation,
            new DocumentTranslationStatisticData("docx", CultureInfo.GetCultureInfo("de-DE"), DocumentTranslationStatisticErrorKind.FileSizeTooBig)));

        // The history is filled after the response, so waiting on it also covers the arrival at
        // the server.
        WaitUntil(() => history.SentStatistics.Any());
        var received = Assert.Single(Analytics.Received);
        // The kind TranslationFailed in the document translation view maps to this event id, and
        // the error FileSizeTooBig maps to "fileSizeTooBig".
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
        // The directory is created because the statistics file is written into it.
        Directory.CreateDirectory(root);
        using var container = Container(uiTestDirectory: root);
        container.Resolve<StatisticHub>();
        var history = container.Resolve<ISentStatisticPublisher>();

        container.Resolve<IEventAggregator>().Publish(new DocumentTranslationStatistic(
            DocumentTranslationStatisticKind.TranslationFailed, ViewOpenedKind.DocumentTranslation, new DocumentTranslationStatisticData("pptx")));

        WaitUntil(() => history.SentStatistics.Any());
        // In a UI test the statistic lands in stats.data in the data directory instead of at the
        // server.
        Assert.Contains("pptx", File.ReadAllText(Path.Combine(root, "stats.data")));
        Assert.Empty(Analytics.Received);
    }

    [Fact]
    public async Task AFailingServerIsRetriedAndThenReportedFailedInTheHistory()
    {
        using var container = Container();
        var history = container.Resolve<ISentStatisticPublisher>();
        // From now on every call fails with Unavailable, so the retries run out.
        Analytics.FailWith = StatusCode.Unavailable;

        // Sent directly through the sender, so no StatisticHub is needed.
        await container.Resolve<IStatisticSenderFactory>().Create().SendStatisticImmediatelyAsync(new AppQuitStatistic());

        // The first attempt and five retries.
        Assert.Equal(6, Analytics.Attempts);
        var sent = Assert.Single(history.SentStatistics);
        // After the last failed retry the history records one entry, marked Failed.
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

        // Waiting for the quit statistic, then asserting a single entry, proves that the tooltip
        // statistic produced nothing.
        WaitUntil(() => history.SentStatistics.Any());
        Assert.Equal("ApplicationQuit", Assert.Single(Analytics.Received).EventId.ToString());
        Assert.Single(history.SentStatistics);
        // TestLogger keeps only the template, so the error is matched by its template text.
        Assert.Contains("Unknown Statistic {Statistic}", logger.Errors);
    }

    [Fact]
    public async Task WhatTheProgramPublishesArrivesWithTheEventReasonAndUserValuesItsMapperReads()
    {
        using var container = Container(extra: b =>
        {
            // The admin status arrives as "Present" in the client infos.
            b.RegisterInstance(new Administrator()).As<ICurrentAdminStatus>();
            // The folder picker throws if it is ever asked, so the document flow must get by
            // without it.
            b.RegisterInstance(new NoFolderPicker()).As<IFolderDialogFactory>();
        });
        container.Resolve<StatisticHub>();
        // Signing in first makes every following statistic carry the signed-in user values.
        await container.Resolve<LoginFacade>().LoginAsync();

        // A document translated, as the document tab reports it.
        container.Resolve<IDocumentTranslateViewModel>();
        Directory.CreateDirectory(root);
        File.WriteAllText(Path.Combine(root, "report.txt"), "Hello world.");
        var document = new Document(Guid.NewGuid(), Path.Combine(root, "report.txt"), CultureInfo.GetCultureInfo("en"), CultureInfo.GetCultureInfo("de"),
                                    DateTimeOffset.Now, Path.Combine(root, "report DE.txt"), DocTransFormality.Formal, null);
        // AddDocument returns true when it accepts the document. Waiting for its statistic fixes
        // it as the first of the four.
        Assert.True(container.Resolve<IDocumentScheduler>().AddDocument(document));
        WaitUntil(() => Analytics.Received.Count == 1);

        // A quick translation finished and closed with the X button, as the popup records them.
        var tracker = container.Resolve<IQuickTranslateTrackerFactory>().Create(new ContextualPopupRequest { SourceText = "Hallo" });
        tracker.RecordStatistic(QuickTranslateStatistic.Action.TranslationFinished, CultureInfo.GetCultureInfo("en"), QuickTranslationState.TranslationFinished);
        // Closing with the X button arrives as the close type "ByCrossButton".
        tracker.RecordStatistic(QuickTranslateStatistic.Action.FormClosed, CultureInfo.GetCultureInfo("en"), QuickTranslationState.TranslationFinished,
                                closeReason: QuickTranslateCloseReason.UserClickedXButton);

        // The translator tab opened in the shown main window.
        var mainWindow = container.Resolve<IMainWindowStateViewModel>();
        mainWindow.SelectedTab = MainWindowTab.Translator;
        // The tab is selected before the window becomes visible, so one screen event arrives, for
        // the translator page.
        mainWindow.IsVisible = true;

        WaitUntil(() => Analytics.Received.Count == 4);
        var received = Analytics.Received.ToList();
        Assert.Equal(["WinDocumentTranslationSucceeded", "WinQuickTranslateSucceeded", "WinQuickTranslateClosed", "EventShowsScreenId"],
                     received.Select(r => r.EventId.ToString()));
        Assert.Equal("Formal", received[0].DocumentTranslationData.TranslatorFormalityMode.ToString());
        // The document translation event carries this page id.
        Assert.Equal("PageDocumentTranslationUpsell", received[0].PageId.ToString());
        Assert.Equal("ByCrossButton", received[2].QuickTranslateData.CloseType.ToString());
        Assert.Equal("PageTranslator", received[3].PageId.ToString());
        // All four statistics carry the same signed-in user values and admin status.
        Assert.All(received, r => Assert.Equal("UserToken Premium Premium Present",
            $"{r.UserInfos.LoginState} {r.UserInfos.ServiceLevelTranslator} {r.UserInfos.ServiceLevelWrite} {r.ClientInfos.AdminStatus}"));
        Assert.Empty(logger.Errors);
    }

    [Fact]
    public void MenuBarClicksAndTheTranslatorShortcutArriveWithTheirEvents()
    {
        var shortcuts = new System.Reactive.Subjects.Subject<ClipboardShortcutText>();
        using var source = System.Diagnostics.Process.Start("sleep", "30");
        // The shortcut comes in through the listener class from ShortcutTests.
        using var container = Container(extra: b => b.RegisterInstance(new ShortcutTests.Listener(shortcuts)).As<ITranslatorShortcutListener>());
        container.Resolve<StatisticHub>();
        container.Resolve<TranslatorShortcutObserver>();

        var menuBar = container.Resolve<MenuBarViewModel>();
        menuBar.ShowAboutCommand.Execute(null);
        menuBar.ShowFeedbackCommand.Execute(null);
        // The text comes from the sleep process, because the client's own process does not count
        // as a source.
        shortcuts.OnNext(new ClipboardShortcutText(source.Id, 0, 1, "Der Hund"));
        source.Kill();

        // The shortcut's text opens the main window after it.
        WaitUntil(() => Analytics.Received.Count == 4);
        // The order follows the calls above, and the window-opened event comes last, after the
        // shortcut's event.
        Assert.Equal(["BurgerMenuOpenedAboutLegal", "BurgerMenuOpenedFeedback", "ShortcutSelectionTranslate", "WdOpenedEvent"],
                     Analytics.Received.Select(r => r.EventId.ToString()));
        Assert.Empty(logger.Errors);
    }

    private sealed class UiCulture : ICurrentCultureInfo
    {
        public CultureInfo CurrentCulture => CultureInfo.GetCultureInfo("fr-FR");
    }

    /// <summary>The App's folder picker, which the document tab takes; no folder is asked for here.</summary>
    private sealed class NoFolderPicker : IFolderDialogFactory
    {
        /// <summary>
        /// Throws, so any request for a folder fails the test.
        /// </summary>
        public IFolderDialog Create() => throw new InvalidOperationException();
    }

    /// <summary>The host's answer for a process run by an administrator.</summary>
    private sealed class Administrator : ICurrentAdminStatus
    {
        public AdminStatus AdminStatus => AdminStatus.IsAdmin;
        /// <summary>
        /// Never emits, so the admin status never changes during a test.
        /// </summary>
        public IObservable<AdminStatus> ObserveAdminStatusChanges => System.Reactive.Linq.Observable.Never<AdminStatus>();
    }

    /// <summary>The environment of a UI test run, naming its data directory.</summary>
    private sealed class UiTestEnvironment(string? dataDirectory) : IEnvironmentVariableManager
    {
        public void SetEnvironmentVariable(string key, string value)
        {
        }

        /// <summary>
        /// Answers only UITEST_DATA_DIRECTORY, and answers null for every other key;
        /// SetEnvironmentVariable ignores what it is given.
        /// </summary>
        public string GetEnvironmentVariable(string key) => key == "UITEST_DATA_DIRECTORY" ? dataDirectory! : null!;
    }
}
