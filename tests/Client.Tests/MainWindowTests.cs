/*
 * Exercises the main window's view models through the program's Autofac container, with files
 * under a fresh temporary folder and a TestLogger. Window geometry is saved from one container and
 * read back from a second, so persistence goes through the files. Tab switches, menu bar commands
 * and the update prompt are checked through the statistics they publish on the event observer.
 * Sign-in state, the hidden menu and restarts are checked with recording doubles registered over
 * the program's own services. Dispose deletes the folder, so no saved state carries over.
 */
using Autofac;
using DeepL.Models.Account;
using DeepL.Models.App;
using DeepL.Models.Statistics.Domain;
using DeepL.Utilities.Environment;
using DeepL.Utilities.Events;
using DeepL.Utilities.Process;
using DeepL.ViewModels.HiddenMenu.Display;
using DeepL.ViewModels.Installer;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.App;
using DeepL.ViewModels.MainWindow;
using DeepL.ViewModels.MainWindow.Display;
using DeepL.ViewModels.Settings;
using StandIn;
using Xunit;

namespace Client.Tests;

public sealed class MainWindowTests : IDisposable
{
    /// <summary>
    /// xUnit creates one class instance per test, so each test gets its own folder and never reads
    /// files saved by another.
    /// </summary>
    private readonly string root = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
    private readonly TestLogger logger = new();

    public void Dispose()
    {
        // A test that saved nothing leaves no folder behind, which is why the check for existence
        // comes first.
        if (Directory.Exists(root))
            Directory.Delete(root, true);
    }

    /// <summary>The container as the program builds it, its files under the test's folder.</summary>
    private IContainer Container(Action<ContainerBuilder>? extra = null) => ContainerTests.Build(b =>
    {
        b.RegisterInstance(new AppSpecificPaths(root)).As<IAppSpecificPaths>();
        b.RegisterInstance(logger).As<ILogger>();
        // extra runs after the defaults. Autofac resolves the last registration of a service, so a
        // test can replace any service here, including the paths and the logger.
        extra?.Invoke(b);
    });

    [Fact]
    public void TheWindowPositionSavedIsRestoredAtTheNextStart()
    {
        using (var container = Container())
        {
            var state = container.Resolve<IMainWindowStateViewModel>();
            state.Left = 40;
            state.Top = 50;
            state.Width = 1200;
            state.Height = 800;
            state.WindowState = WindowStateViewModel.Maximized;
            // Only the first container saves. The second container only reads, so the values can
            // reach it only through the files under root.
            state.SaveWindowPosition();
        }

        using (var container = Container())
        {
            var state = container.Resolve<IMainWindowStateViewModel>();
            Assert.Equal((40d, 50d, 1200d, 800d), (state.Left, state.Top, state.Width, state.Height));
            Assert.Equal(WindowStateViewModel.Maximized, state.WindowState);
        }
    }

    [Fact]
    public void ARestoredSizeBelowTheMinimumIsRaisedToIt()
    {
        using (var container = Container())
        {
            var state = container.Resolve<IMainWindowStateViewModel>();
            // 500 by 300 is saved even though it is below the minimum. The next load raises both
            // values to MinWindowWidth and MinWindowHeight instead of restoring them.
            state.Width = 500;
            state.Height = 300;
            state.SaveWindowPosition();
        }

        using (var container = Container())
        {
            var state = container.Resolve<IMainWindowStateViewModel>();
            Assert.Equal((state.MinWindowWidth, state.MinWindowHeight), (state.Width, state.Height));
        }
    }

    [Fact]
    public void SwitchingTabsInTheShownWindowRecordsTheSwitchAndTheOpenedViewButNotWhileHidden()
    {
        using var container = Container();
        var statistics = new List<object>();
        // Observing object collects every statistic checked below in order of publication, so
        // their positions in the list can be asserted.
        using var _ = container.Resolve<IEventObserver>().Observe<object>().Subscribe(statistics.Add);
        var state = container.Resolve<IMainWindowStateViewModel>();

        // The window starts hidden, so this switch must publish nothing.
        state.SelectedTab = MainWindowTab.History;
        Assert.Empty(statistics);

        state.IsVisible = true;
        // Clear drops anything that showing the window published, so the indices below refer only
        // to the switch.
        statistics.Clear();
        // The switch statistic is published explicitly before the tab changes. The view-opened
        // statistic comes from setting SelectedTab, so the two statistics land at positions 0 and
        // 1.
        state.PublishTabSwitchAsStatistic(MainWindowTab.Write);
        state.SelectedTab = MainWindowTab.Write;

        Assert.Equal(TabSwitchStatistic.Tab.Write, Assert.IsType<TabSwitchStatistic>(statistics[0]).SwitchedTab);
        Assert.Equal(ViewOpenedKind.Write, Assert.IsType<ViewOpenedStatistic>(statistics[1]).ViewOpenedKind);
    }

    [Fact]
    public void OpeningTheHistoryTabRecordsTheAmountOfSavedTranslations()
    {
        using var container = Container();
        var amounts = new List<TranslationHistoryAmountStatistic>();
        using var _ = container.Resolve<IEventObserver>().Observe<TranslationHistoryAmountStatistic>().Subscribe(amounts.Add);
        // One saved translation of Hello to Hallo is expected to report 1 item and 5 characters.
        container.Resolve<DeepL.Models.SavedTranslations.ISavedTranslationsHandling>()
            .Save(new DeepL.Models.SavedTranslations.SavedTranslation(Guid.NewGuid(), "en", "Hello", "de", "Hallo", ""));
        // Resolving the MainWindowTabSwitchObserver brings it into being in this container. It is
        // the part that publishes the amount statistic when History opens.
        container.Resolve<MainWindowTabSwitchObserver>();
        var state = container.Resolve<IMainWindowStateViewModel>();
        state.IsVisible = true;

        state.SelectedTab = MainWindowTab.History;

        Assert.Equal((1, 5), (Assert.Single(amounts).HistoryItemCount, amounts[0].HistoryCharacterCount));
    }

    [Fact]
    public void AboutInTheMenuBarSwitchesTheMainWindowToTheAboutPageAndRecordsTheClick()
    {
        using var container = Container();
        var clicks = new List<MenuBarClickStatistic>();
        var pages = new List<MainWindowPage>();
        using var _ = container.Resolve<IEventObserver>().Observe<MenuBarClickStatistic>().Subscribe(clicks.Add);
        using var __ = container.Resolve<IObserveMainWindowRequests>().ObserveMainWindowPageSwitchRequest.Subscribe(pages.Add);

        // Executing the command should produce exactly one page request and exactly one click
        // statistic.
        container.Resolve<MenuBarViewModel>().ShowAboutCommand.Execute(null);

        Assert.Equal(MainWindowPage.About, Assert.Single(pages));
        Assert.Equal(MenuBarClickStatistic.MenuBarItem.About, Assert.Single(clicks).Item);
    }

    [Fact]
    public void TheUpgradeLinkOfTheMenuBarOpensTheProSiteWithItsCampaignAndRecordsTheClick()
    {
        // OpenedSites takes the place of the process helper, so the requested Uri is kept for
        // inspection and no browser starts.
        var opened = new OpenedSites();
        using var container = Container(b => b.RegisterInstance(opened).As<IProcessHelper>());
        var clicks = new List<MenuBarClickStatistic>();
        using var _ = container.Resolve<IEventObserver>().Observe<MenuBarClickStatistic>().Subscribe(clicks.Add);

        container.Resolve<MenuBarViewModel>().ShowUpgradeToProCommand.Execute(null);

        Uri site = Assert.Single(opened.Uris);
        Assert.EndsWith("/pro", site.AbsolutePath);
        // The query must carry the titlebar campaign, which distinguishes this link from other
        // upgrade links.
        Assert.Contains("titlebar", site.Query);
        Assert.Equal(MenuBarClickStatistic.MenuBarItem.UpgradeToProSite, Assert.Single(clicks).Item);
    }

    [Fact]
    public async Task TheMenuBarOffersLogOutWhileAUserIsSignedInAndLogInAfterwards()
    {
        using var server = new StandInServer().Start();
        // The settings send both the HTTP address and the account service route to the local test
        // server, so LoginAsync can complete.
        using var container = Container(b => b.RegisterInstance<ISettings>(
            new Settings { Address = server.HttpUrl, AccountServiceRoute = $"http://127.0.0.1:{server.GrpcPort}/" }));
        var login = container.Resolve<MenuBarViewModel>().LoginViewModel;
        var shown = new List<bool>();
        // The handler locks the list because the test polls it with WaitFor, and the notifications
        // need not arrive before the awaited calls return.
        login.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(login.IsLoggedIn)) lock (shown) shown.Add(login.IsLoggedIn); };
        Assert.False(login.IsLoggedIn);

        await container.Resolve<LoginFacade>().LoginAsync();
        WaitFor(() => shown.Count == 1);
        await login.LogoutAsync();
        WaitFor(() => shown.Count == 2);

        // The sequence true then false shows that the sign-in notification came before the
        // sign-out notification, with none in between.
        Assert.Equal([true, false], shown);
    }

    /// <summary>
    /// WaitFor polls every 50 ms and gives up after about 5 seconds without failing. The assertion
    /// that follows reports any timeout.
    /// </summary>
    private static void WaitFor(Func<bool> condition)
    {
        for (var waited = 0; !condition() && waited < 5000; waited += 50)
            Thread.Sleep(50);
    }

    [Fact]
    public void F9OpensTheHiddenMenuOnlyWhereItIsAvailable()
    {
        using (var container = Container())
        {
            container.Resolve<IMainWindowHiddenMenuViewModel>().OpenHiddenMenu();
            // DisplayCalls records the calls made on displays in this container. Without a debug
            // run mode, none of them may target the hidden menu.
            Assert.DoesNotContain(container.Resolve<DisplayCalls>(), c => c.Display == typeof(IDisplayHiddenMenu));
        }

        // DebugRunMode reports IsDebug as true. With it registered, OpenHiddenMenu must call Show
        // on the hidden menu display.
        using (var container = Container(b => b.RegisterInstance(new DebugRunMode()).As<IRunMode>()))
        {
            container.Resolve<IMainWindowHiddenMenuViewModel>().OpenHiddenMenu();
            Assert.Contains(container.Resolve<DisplayCalls>(), c => c.Display == typeof(IDisplayHiddenMenu) && c.Method == nameof(IDisplayHiddenMenu.Show));
        }
    }

    [Fact]
    public void TheUpdatePromptRecordsTheChoiceBeforeItRestarts()
    {
        // RecordedRestart replaces the program's restart service, so the test can observe the
        // restart request.
        var restart = new RecordedRestart();
        using var container = Container(b => b.RegisterInstance(restart).As<IRestart>());
        var actions = new List<UpdateNotificationStatistic.UserAction>();
        using var _ = container.Resolve<IEventObserver>().Observe<UpdateNotificationStatistic>().Subscribe(s => actions.Add(s.Action));
        // Actions is pointed at the list the subscription fills. Restart can then check, at the
        // moment it runs, that the update statistic has already been recorded.
        restart.Actions = actions;

        container.Resolve<INewUpdateAvailableViewModel>().RestartCommand.Execute(null);

        Assert.Equal([UpdateNotificationStatistic.UserAction.Update], actions);
        Assert.Equal(RestartAdminMode.DoNotRestartAsAdmin, Assert.Single(restart.Restarts));
    }

    /// <summary>The App restarts the program; this one keeps the requests and what was recorded before each.</summary>
    private sealed class RecordedRestart : IRestart
    {
        public List<UpdateNotificationStatistic.UserAction> Actions = [];
        public List<RestartAdminMode> Restarts { get; } = [];

        public void Restart(RestartAdminMode restartAdminMode = RestartAdminMode.DoNotRestartAsAdmin)
        {
            // Asserting inside Restart fails the test if the statistic was not published before
            // the restart request.
            Assert.NotEmpty(Actions);
            Restarts.Add(restartAdminMode);
        }
    }

    /// <summary>
    /// Only opening a website is supported. Every other call throws, so any unexpected use fails
    /// the test.
    /// </summary>
    private sealed class OpenedSites : IProcessHelper
    {
        public List<Uri> Uris { get; } = [];
        public void OpenExternalWebsite(Uri uri) => Uris.Add(uri);
        public void OpenFolder(string directory) => throw new NotSupportedException();
        public void OpenFile(string file) => throw new NotSupportedException();
        public void Open(string target) => throw new NotSupportedException();
    }

    private sealed class DebugRunMode : IRunMode
    {
        public bool IsDebug => true;
    }
}
