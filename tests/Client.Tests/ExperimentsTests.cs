/*
 * Checks A/B experiment handling against a local HTTP server. Experiments fetched at start are
 * saved under the test's root folder and reused when a later container cannot reach the service,
 * and overwrites from the hidden menu outlast a restart. Web experiments become the translator
 * page's cookie. Each test builds one or more containers over the same root, and that folder is
 * what carries state from one start to the next. Every test instance starts its own server and
 * disposes it together with the folder.
 */
using System.Reactive.Linq;
using Autofac;
using DeepL.Models.ABExperimentation;
using DeepL.Models.App;
using DeepL.Utilities.ABExperimentation;
using DeepL.Utilities.Http;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.App;
using DeepL.ViewModels.Browser.Cookies;
using DeepL.ViewModels.Experiments;
using DeepL.ViewModels.HiddenMenu;
using DeepL.ViewModels.Settings;
using DeepL.ViewModels.Translator.Browser;
using StandIn;
using Xunit;

namespace Client.Tests;

public sealed class ExperimentsTests : IDisposable
{
    /// <summary>
    /// A GUID makes the root unique per test instance. It may never have been created, hence the
    /// existence check in Dispose.
    /// </summary>
    private readonly string root = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
    private readonly StandInServer server = new StandInServer().Start();

    public void Dispose()
    {
        server.Dispose();
        if (Directory.Exists(root))
            Directory.Delete(root, true);
    }

    private IContainer Container(string experimentationRoute) => ContainerTests.Build(b =>
    {
        b.RegisterInstance(new AppSpecificPaths(root)).As<IAppSpecificPaths>();
        b.RegisterInstance(new TestLogger()).As<ILogger>();
        // The experiments route is chosen per container, so a test can point a later start at an
        // unreachable address.
        b.RegisterInstance(new Settings { ABExperimentationRoute = experimentationRoute }).As<ISettings>();
        b.RegisterInstance(new PatientConfiguration()).As<IAbManageExperimentsConfiguration>();
    });

    /// <summary>Waits for the first sync as long as a loaded test machine may need.</summary>
    private sealed class PatientConfiguration : IAbManageExperimentsConfiguration
    {
        /// <summary>
        /// Thirty seconds for the first fetch, so a slow machine does not fall back to saved data
        /// too early.
        /// </summary>
        public TimeSpan TimeoutForInitialOriginalExperimentsFetch => TimeSpan.FromSeconds(30);
    }

    private string Route => server.HttpUrl + "experiments";

    [Fact]
    public void ExperimentsFromTheServiceAreSavedAndChosen()
    {
        // The anonymous object has the fields the service returns for one experiment.
        server.Service<ExperimentsService>().Experiments.Add(new { id = 2260, name = "DNA-2260", variant = "B", breakout = 50, type = "App" });

        using (var container = Container(Route))
        {
            Assert.True(container.Resolve<IDna2260>().ShowUpgradeText);
            // The start made exactly one request to the service.
            Assert.Single(server.Service<ExperimentsService>().Calls);
        }

        // The next start has no service: the saved experiments are used.
        using (var container = Container("http://127.0.0.1:1/experiments"))
        {
            // Port 1 on the loopback address is not reachable, so the variant can only come from
            // the files saved by the first container.
            Assert.Equal(AbVariant.B, container.Resolve<IAbFlagSystem>().ChooseVariantFor("DNA-2260"));
        }
    }

    [Fact]
    public void AnOverwriteFromTheHiddenMenuWinsOverTheSyncedVariantAndSurvivesARestart()
    {
        server.Service<ExperimentsService>().Experiments.Add(new { id = 3240, name = "DNA-3240", variant = "A", breakout = 50, type = "App" });

        using (var container = Container(Route))
        {
            var experiment = container.Resolve<HiddenMenuViewModel>().Experiments.Single(e => e.Name == "DNA-3240");
            // The service says A, but the overwrite to B wins at once.
            experiment.Overwrite = DeepL.ViewModels.HiddenMenu.AbExperimentOverwrite.B;
            Assert.Equal(AbVariant.B, experiment.Choice);
        }

        using (var container = Container(Route))
        {
            // The second container, over the same root, still sees B, which turns on the saved
            // translations tab.
            Assert.True(container.Resolve<IStaticExperiment<IDna3240>>().Value.ShowSavedTranslationsAsTab);
            Assert.Contains("DNA-3240", container.Resolve<IAbFlagSystemOverwriteContainer>().GetOverwrittenNames());
        }
    }

    [Fact]
    public void AFailingServiceKeepsTheLocalExperiments()
    {
        server.Service<ExperimentsService>().Experiments.Add(new { id = 2578, name = "DNA-2578", variant = "B", breakout = 50, type = "App" });
        using (var first = Container(Route))
        {
            // Resolving the experiments manager alone runs the first sync and saves its result
            // before the container is disposed.
            first.Resolve<IAbManageExperiments>();
        }

        using var container = Container("http://127.0.0.1:1/experiments");
        var experiments = container.Resolve<IAbManageExperiments>();

        // With the service unreachable, the original variant is still B from the saved files.
        Assert.Equal(AbVariant.B, experiments.TryGetOriginalVariant("DNA-2578"));
        Assert.Equal(AbVariant.B, container.Resolve<IAbFlagSystem>().ChooseReasonablyAVariantFor("DNA-2578").Choice);
    }

    [Fact]
    public async Task AtStartTheWebExperimentsOfTheServiceBecomeThePagesCookie()
    {
        server.Service<ExperimentsService>().Experiments.Add(new { id = 7, name = "web_footer", variant = "B", breakout = 3, type = "Web" });
        server.Service<ExperimentsService>().Experiments.Add(new { id = 2260, name = "DNA-2260", variant = "B", breakout = 50, type = "App" });
        using var container = Container(Route);
        var cookieFactory = container.Resolve<IABWebExperimentsCookieFactory>();

        // Started with the program; the translator browser writes each change of the sent experiments as the cookie.
        container.Resolve<IAbWebExperimentsUpdater>();
        // The first non-empty change is turned into the cookie, with a 30-second limit so a
        // missing update fails instead of hanging.
        ICookie cookie = await container.Resolve<IAbWebExperimentSenderViewModel>().ObserveAbWebExperimentsChange
            .Where(experiments => experiments.Any())
            .Select(cookieFactory.CreateAbWebExperimentsCookie)
            .FirstAsync()
            .Timeout(TimeSpan.FromSeconds(30));

        // Only the Web experiment is in the cookie, not the App one. The value holds its id 7, its
        // name and its breakout of 3, separated by dots.
        Assert.Equal(("releaseGroups", "7.web_footer.2.3"), (cookie.Name, cookie.Value));
    }
}
