using System.Dynamic;
using DeepL.Models.SavedTranslations;
using DeepL.Models.Statistics.Domain;
using DeepL.Persistence.Translations;
using DeepL.Utilities.Events;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Sentry.Performance.NoOp;
using DeepL.ViewModels.App;
using DeepL.ViewModels.SavedTranslations.Display;
using DeepL.ViewModels.Translator;
using DeepL.Models.Localization;
using MrMeeseeks.ResXToViewModelGenerator;
using Xunit;

namespace Client.Tests;

public sealed class TranslatorTests : IDisposable
{
    private readonly string root = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
    private readonly TestLogger logger = new();
    private readonly EventAggregator events = new();
    private readonly RecordingDisplay display = new();
    private readonly PageStandIn page = new();
    private readonly List<SavedTranslationDatabaseRepository> repositories = [];

    public void Dispose()
    {
        repositories.ForEach(r => r.Dispose());
        if (Directory.Exists(root))
        {
            Directory.Delete(root, true);
        }
    }

    private SavedTranslationsHandling NewSavedTranslationsHandling()
    {
        var repository = new SavedTranslationDatabaseRepository(new AppSpecificPaths(root));
        repositories.Add(repository);
        return new SavedTranslationsHandling(repository, logger);
    }

    /// <summary>
    /// The bridge bound to a page that has reported itself ready.
    /// </summary>
    private TranslatorBridge NewBridge(ISavedTranslationsHandling savedTranslationsHandling)
    {
        var bridge = new TranslatorBridge(null!, null!, null!, null!, logger, new LogTimestamps(logger), savedTranslationsHandling,
            display, null!, new NoOpPerformanceTransactionManager(), new Cultures(logger, new CurrentTextsViewModel()), events);
        bridge.BindToBrowser(page);
        bridge.BrowserInitialized("{}");
        return bridge;
    }

    [Fact]
    public async Task SavedTranslationIsShownAndLoadedBackIntoThePage()
    {
        var bridge = NewBridge(NewSavedTranslationsHandling());
        dynamic item = new ExpandoObject();
        item.sourceLanguage = "EN";
        item.targetLanguage = "DE";
        item.sourceText = "Good morning";
        item.targetText = "Guten Morgen";
        item.payload = new ExpandoObject();
        item.payload.formality = "more";

        Assert.True(bridge.SaveTranslation(item));
        bridge.ShowTranslations();

        Assert.Equal([SavedTranslationsDisplayMode.TextTranslation], display.Modes);
        // Read back from the database through a new handling, as after a restart.
        var saved = Assert.Single(NewSavedTranslationsHandling().SavedTranslations);
        await bridge.LoadTranslation(saved);
        Assert.Equal(
            "window.windowsDesktopInterface.loadTranslation({\"sourceLanguage\":\"EN\",\"targetLanguage\":\"DE\",\"sourceText\":\"Good morning\",\"targetText\":\"Guten Morgen\",\"payload\":{\"formality\":\"more\"}});",
            page.Scripts.Last());
    }

    [Fact]
    public void IncompleteTranslationIsNotSaved()
    {
        var handling = NewSavedTranslationsHandling();
        var bridge = NewBridge(handling);
        dynamic item = new ExpandoObject();
        item.sourceLanguage = "EN";
        item.sourceText = "Good morning";

        Assert.False(bridge.SaveTranslation(item));
        Assert.Empty(handling.SavedTranslations);
    }

    [Fact]
    public void AnalyticsEventOfThePageBecomesExternalStatistic()
    {
        var bridge = NewBridge(NewSavedTranslationsHandling());
        var published = new List<ExternalStatistic>();
        using var subscription = events.Observe<ExternalStatistic>().Subscribe(published.Add);
        dynamic analyticsEvent = new ExpandoObject();
        analyticsEvent.EventName = "translation_copied";
        analyticsEvent.Characters = 12;

        bridge.OnTranslatorAnalyticsEvent(analyticsEvent);

        var statistic = Assert.Single(published);
        Assert.Equal("{\"eventName\":\"translation_copied\",\"characters\":12}", statistic.Payload);
        Assert.Equal(ViewOpenedKind.Browser, statistic.ViewOpenedKind);
    }

    private sealed class RecordingDisplay : IDisplaySavedTranslations
    {
        public List<SavedTranslationsDisplayMode> Modes { get; } = [];

        public void Display(SavedTranslationsDisplayMode displayMode) => Modes.Add(displayMode);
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
