using System.Dynamic;
using Autofac;
using DeepL.Models.ABExperimentation;
using DeepL.Models.App;
using DeepL.Models.SavedTranslations;
using DeepL.Models.Statistics.Domain;
using DeepL.Utilities.ABExperimentation;
using DeepL.Utilities.Events;
using DeepL.Utilities.Http;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.App;
using DeepL.ViewModels.Browser.Cookies;
using DeepL.ViewModels.SavedTranslations.Display;
using DeepL.ViewModels.Translator;
using DeepL.ViewModels.Translator.Browser;
using Xunit;

namespace Client.Tests;

public sealed class TranslatorTests : IDisposable
{
    private readonly string root = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
    private readonly TestLogger logger = new();
    private readonly PageStandIn page = new();

    public void Dispose()
    {
        if (Directory.Exists(root))
        {
            Directory.Delete(root, true);
        }
    }

    /// <summary>The container as the program builds it, its files under the test's folder.</summary>
    private IContainer Container(Action<ContainerBuilder>? extra = null) => ContainerTests.Build(b =>
    {
        b.RegisterInstance(new AppSpecificPaths(root)).As<IAppSpecificPaths>();
        b.RegisterInstance(logger).As<ILogger>();
        extra?.Invoke(b);
    });

    /// <summary>
    /// The bridge bound to a page that has reported itself ready; the page calls the bridge's
    /// public methods through the bound object.
    /// </summary>
    private TranslatorBridge Bridge(IContainer container)
    {
        var bridge = (TranslatorBridge)container.Resolve<ITranslatorBridge>();
        bridge.BindToBrowser(page);
        bridge.BrowserInitialized("{}");
        return bridge;
    }

    [Fact]
    public async Task SavedTranslationIsShownAndLoadedBackIntoThePage()
    {
        SavedTranslation saved;
        using (var container = Container())
        {
            var bridge = Bridge(container);
            dynamic item = new ExpandoObject();
            item.sourceLanguage = "EN";
            item.targetLanguage = "DE";
            item.sourceText = "Good morning";
            item.targetText = "Guten Morgen";
            item.payload = new ExpandoObject();
            item.payload.formality = "more";

            Assert.True(bridge.SaveTranslation(item));
            bridge.ShowTranslations();

            var display = Assert.Single(container.Resolve<DisplayCalls>());
            Assert.Equal((typeof(IDisplaySavedTranslations), "Display"), (display.Display, display.Method));
            Assert.Equal(SavedTranslationsDisplayMode.TextTranslation, display.Arguments[0]);
        }

        // Read back from the database by a new container, as after a restart.
        using (var container = Container())
        {
            saved = Assert.Single(container.Resolve<ISavedTranslationsHandling>().SavedTranslations);
            await Bridge(container).LoadTranslation(saved);
        }
        Assert.Equal(
            "window.windowsDesktopInterface.loadTranslation({\"sourceLanguage\":\"EN\",\"targetLanguage\":\"DE\",\"sourceText\":\"Good morning\",\"targetText\":\"Guten Morgen\",\"payload\":{\"formality\":\"more\"}});",
            page.Scripts.Last());
    }

    [Fact]
    public void IncompleteTranslationIsNotSaved()
    {
        using var container = Container();
        dynamic item = new ExpandoObject();
        item.sourceLanguage = "EN";
        item.sourceText = "Good morning";

        Assert.False(Bridge(container).SaveTranslation(item));
        Assert.Empty(container.Resolve<ISavedTranslationsHandling>().SavedTranslations);
    }

    [Fact]
    public void AnalyticsEventOfThePageBecomesExternalStatistic()
    {
        using var container = Container();
        var published = new List<ExternalStatistic>();
        using var subscription = container.Resolve<IEventAggregator>().Observe<ExternalStatistic>().Subscribe(published.Add);
        dynamic analyticsEvent = new ExpandoObject();
        analyticsEvent.EventName = "translation_copied";
        analyticsEvent.Characters = 12;

        Bridge(container).OnTranslatorAnalyticsEvent(analyticsEvent);

        var statistic = Assert.Single(published);
        Assert.Equal("{\"eventName\":\"translation_copied\",\"characters\":12}", statistic.Payload);
        Assert.Equal(ViewOpenedKind.Browser, statistic.ViewOpenedKind);
    }

    [Fact]
    public void ExperimentsSentToTheWebBecomeOneCookieOrderedById()
    {
        using var container = Container();
        var sender = container.Resolve<IAbWebExperimentSender>();
        var cookieFactory = container.Resolve<IABWebExperimentsCookieFactory>();
        ICookie? cookie = null;
        // As the translator browser does: each change of the sent experiments is written as the cookie.
        using var subscription = container.Resolve<IAbWebExperimentSenderViewModel>().ObserveAbWebExperimentsChange
            .Subscribe(experiments => cookie = cookieFactory.CreateAbWebExperimentsCookie(experiments));

        sender.SendToWeb([new AbExperiment(7, "dark_mode", AbVariant.B, 3, AbExperimentType.Web),
                          new AbExperiment(2, "new_footer", AbVariant.A, 1, AbExperimentType.Web)]);

        Assert.NotNull(cookie);
        Assert.Equal("releaseGroups", cookie.Name);
        Assert.Equal("2.new_footer.1.1_7.dark_mode.2.3", cookie.Value);
        Assert.True(cookie.Expires > DateTime.Now.AddDays(29));
        Assert.Equal(AbVariant.B, sender.SendVariants["dark_mode"]);
    }

    /// <summary>
    /// The translator page as the bridge sees it through its browser: it keeps the scripts it is
    /// given. (The page host itself is a WinForms control, App only.)
    /// </summary>
    private sealed class PageStandIn : IBrowserOwner
    {
        public List<string> Scripts { get; } = [];

        public BrowserStatus BrowserStatus { get; } = BrowserStatus.CreateActive("about:blank");

        public event EventHandler<BrowserStatusChangedEventArgs>? BrowserStatusChanged;

        public Task<JavascriptResponse> EvaluateJavaScriptAsync(string script)
        {
            Scripts.Add(script);
            return Task.FromResult(new JavascriptResponse(string.Empty, false, null!));
        }

        public Task ExecuteJavaScriptAsync(string script)
        {
            Scripts.Add(script);
            return Task.CompletedTask;
        }

        public void RegisterJavaScriptRepository(string name, object objectToBind, bool isAsync = true)
        {
        }
    }
}
