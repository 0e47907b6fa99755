/*
 * Checks persistence and configuration through the program's container, with files under a fresh
 * temporary folder. Preferences and the window position survive into a new container, and an
 * unreadable options file leaves the defaults while logging one error. UrlRootsConfig rejects
 * malformed addresses and builds its authentication from a developer option. The sunset phase
 * notifies only on change and persists. Routes resolve against a local test server, and
 * SessionManager, driven by a settable clock, starts a new session only after 30 idle minutes.
 */
using Autofac;
using DeepL.Models.App;
using DeepL.Models.OptionsHandling;
using DeepL.Models.Routing;
using DeepL.Models.Session;
using DeepL.Utilities;
using DeepL.Persistence;
using DeepL.Persistence.Option.Entities;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Url;
using DeepL.ViewModels.App;
using DeepL.ViewModels.Routing;
using DeepL.ViewModels.Settings;
using StandIn;
using Xunit;

namespace Client.Tests;

public sealed class SettingsTests : IDisposable
{
    private readonly string root = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
    private readonly TestLogger logger = new();

    public void Dispose()
    {
        if (Directory.Exists(root))
            Directory.Delete(root, true);
    }

    /// <summary>The container as the program builds it, its files under the test's folder.</summary>
    private IContainer Container(Settings? settings = null) => ContainerTests.Build(b =>
    {
        b.RegisterInstance(new AppSpecificPaths(root)).As<IAppSpecificPaths>();
        b.RegisterInstance(logger).As<ILogger>();
        // Without explicit settings, the program's own ISettings registration stays in force.
        if (settings is not null)
            b.RegisterInstance(settings).As<ISettings>();
    });

    [Fact]
    public void APreferenceWrittenIsReadBackAfterANewRepositoryLoadsTheSameFile()
    {
        using (var container = Container())
        {
            var preferences = container.Resolve<IInstancePreferencesHandling>();
            preferences.QuickTranslateLastTargetLanguage = "de-DE";
            preferences.UseQuickTranslateOnShortcut = false;
            // The first container writes a target language, the shortcut choice and a maximized
            // window 1000 wide. The second container must read all three back from the files.
            container.Resolve<IWindowConfigurationHandling>().SetPosition(MainWindowState.Maximized, 10, 20, 1000, 700);
        }

        using (var container = Container())
        {
            var preferences = container.Resolve<IInstancePreferencesHandling>();
            Assert.Equal("de-DE", preferences.QuickTranslateLastTargetLanguage);
            // The shortcut observer reads the same choice under its other name.
            Assert.False(preferences.UseMiniDeepLOnShortcut);
            Assert.Equal(MainWindowState.Maximized, container.Resolve<IWindowConfigurationHandling>().LastWindowState);
            Assert.Equal(1000, container.Resolve<IWindowConfigurationHandling>().WindowWidth);
        }
        // Neither load may log an error, so both the save and the reload went through without one.
        Assert.Empty(logger.Errors);
    }

    [Fact]
    public void AnUnreadableOptionsFileLeavesTheDefaults()
    {
        Directory.CreateDirectory(root);
        // The options file path is derived from the same root the container uses, so the container
        // loads this broken file.
        File.WriteAllText(new AppSpecificPaths(root).OptionsFile, "{ not json");

        using var container = Container();

        // UseQuickTranslateOnShortcut keeps its default of true, and exactly one error is logged
        // for the broken file.
        Assert.True(container.Resolve<IInstancePreferencesHandling>().UseQuickTranslateOnShortcut);
        Assert.Single(logger.Errors);
    }

    [Fact]
    public void UrlRootsConfigRejectsAMalformedAddressAndBuildsTheAuthenticationFromTheDeveloperOption()
    {
        using var container = Container();
        var repository = container.Resolve<IRepository<Options>>();
        var developerOptions = container.Resolve<IReadDeveloperOptions>();

        // An address containing spaces is not a URI, so the constructor throws.
        Assert.ThrowsAny<UriFormatException>(() => new UrlRootsConfig(new Settings { Address = "127.0.0.1 port 8080" }, developerOptions));

        var settings = new Settings { AlternateAddress = "not an address" };
        // While the developer option is unset, the authentication is None.
        Assert.Equal(Authentication.None, new UrlRootsConfig(settings, developerOptions).ToAuthentication());

        // Once the developer option holds a credential pair, the next UrlRootsConfig reads it and
        // yields Basic authentication with the expected value.
        repository.Entity.TestBrowserAuthentication = "a:b";
        var urlRoots = new UrlRootsConfig(settings, developerOptions);
        Assert.Equal(new Authentication("Basic", "YTpi"), urlRoots.ToAuthentication());
        // A malformed fallback address is dropped for the main one.
        Assert.Equal(urlRoots.Address, urlRoots.AlternateAddress);
    }

    [Fact]
    public void TheSunsetPhaseChangeIsObservedOncePerChange()
    {
        using var container = Container();
        var sunset = container.Resolve<ISunsetSavedTranslationsHandling>();
        var changes = 0;
        using var subscription = sunset.ObserveSunsetSavedTranslationsChanges.Subscribe(_ => changes++);

        // Setting Announced twice counts once, and the notification dot does not count. Moving to
        // Sunset is the second change, giving 2.
        sunset.CurrentPhase = SunsetSavedTranslationsPhase.Announced;
        sunset.CurrentPhase = SunsetSavedTranslationsPhase.Announced;
        sunset.IsSavedTabNotificationDotVisible = true;
        sunset.CurrentPhase = SunsetSavedTranslationsPhase.Sunset;

        Assert.Equal(2, changes);
        // A second container reads Sunset back from the saved file.
        using var reloaded = Container();
        Assert.Equal(SunsetSavedTranslationsPhase.Sunset, reloaded.Resolve<ISunsetSavedTranslationsHandling>().CurrentPhase);
    }

    [Fact]
    public void TheShippedSettingsRouteTheServicesToTheStandIn()
    {
        using var server = new StandInServer().Start();
        // The shipped file names the stand-in's ports as started by hand; the test points it at its own.
        var settings = new Settings
        {
            Address = server.HttpUrl,
            StatisticsRoute = $"http://127.0.0.1:{server.GrpcPort}/",
            GlossaryRoute = "glossary",
        };
        using var container = Container(settings);

        var routes = container.Resolve<IRouter>().Routes;

        // Address is joined with relative route names such as translator and glossary. The
        // statistics route is already an absolute address and is kept as given.
        Assert.Equal($"{server.HttpUrl}translator", routes.TranslatorUrl.FullPathWithQuery);
        Assert.Equal($"{server.HttpUrl}glossary", routes.GlossaryUrl.FullPathWithQuery);
        Assert.Equal($"http://127.0.0.1:{server.GrpcPort}/", routes.StatisticsUrl.FullPathWithQuery);
        // The router and the route configuration provider return the same object.
        Assert.Same(routes, container.Resolve<IRouteConfigurationProvider>().RouteConfiguration);
    }

    [Fact]
    public void ANewSessionStartsOnlyAfterThirtyMinutesWithoutActivity()
    {
        var clock = new Clock();
        // The Clock is passed in so the test can move time forward without waiting.
        using var sessions = new SessionManager(clock);
        var ids = new List<Guid>();
        using var subscription = sessions.ObserveSessionId.Subscribe(ids.Add);

        // Each gap between signals is 29 minutes, under 30, so only the first session id is
        // published even though 58 minutes pass in total.
        clock.Now = clock.Now.AddMinutes(29);
        sessions.Signal();
        clock.Now = clock.Now.AddMinutes(29);
        sessions.Signal();
        Assert.Single(ids);

        // A 30-minute gap starts a new session, so two distinct ids are seen. The newest one
        // published is the current SessionId.
        clock.Now = clock.Now.AddMinutes(30);
        sessions.Signal();
        Assert.Equal(2, ids.Distinct().Count());
        Assert.Equal(ids[^1], sessions.SessionId);
    }

    /// <summary>
    /// Clock starts at a fixed time and lets the test set Now directly.
    /// </summary>
    private sealed class Clock : IDateTimeSource
    {
        public DateTime Now { get; set; } = new(2026, 1, 1, 12, 0, 0);
    }
}
