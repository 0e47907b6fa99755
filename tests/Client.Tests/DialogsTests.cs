/*
 * Resolves Core view models from a container in which the App's and the login's services are
 * replaced by recorders, then drives them. It covers the image translation formality and glossary
 * pickers, the screen capture shortcut, the close dialog, the writable folder dialog, external
 * links, PDF text detection and the document promotion banner. Build registers a per-test options
 * folder, a logger and an immediate main scheduler, then each test's own registrations. Calls made
 * on the App's displays are collected in DisplayCalls, and the nested classes record what the code
 * under test did so that the assertions can read it.
 */
using System.ComponentModel;
using System.Globalization;
using Unit = System.Reactive.Unit;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Reflection;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Autofac;
using DeepL.Models.App;
using DeepL.Models.ImageTranslation;
using DeepL.Models.Localization;
using DeepL.Models.Oidc.Api;
using DeepL.Models.OptionsHandling;
using DeepL.Models.Routing;
using DeepL.Models.Statistics.Domain;
using DeepL.Models.Utm;
using DeepL.Utilities.Events;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Process;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.App;
using DeepL.ViewModels.Clipboard;
using DeepL.ViewModels.Close;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.DocumentTranslation.Banners;
using DeepL.ViewModels.DocumentTranslation.LanguageSelection;
using DeepL.ViewModels.Messages;
using DeepL.ViewModels.Notifications;
using DeepL.ViewModels.Ocr;
using DeepL.ViewModels.Ocr.Display;
using DeepL.ViewModels.Translator;
using DeepL.ViewModels.ImageTranslation;
using DeepL.ViewModels.Localization;
using DeepL.ViewModels.MainWindow;
using DeepL.ViewModels.Settings;
using MrMeeseeks.ResXToViewModelGenerator;
using StandIn;
using Xunit;

namespace Client.Tests;

public sealed class DialogsTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own folder and Dispose
    /// deletes it recursively.
    /// </summary>
    private readonly string folder = Directory.CreateTempSubdirectory("dialogs-tests").FullName;

    public void Dispose() => Directory.Delete(folder, true);

    /// <summary>The container over Core with the options file in the test's folder and the stand-ins for what the App and the login give.</summary>
    private Autofac.IContainer Build(Action<ContainerBuilder>? extra = null) => ContainerTests.Build(b =>
    {
        // These are registered before extra runs. A test registering the same service afterwards
        // wins, because Autofac resolves the last registration.
        b.RegisterInstance<IAppSpecificPaths>(new AppSpecificPaths(folder));
        b.RegisterInstance<ILogger>(new TestLogger());
        // The immediate scheduler runs main-thread work on the calling thread at once. Property
        // changes are therefore visible directly after the call that causes them.
        b.RegisterInstance<IHaveMainScheduler>(new ImmediateMainScheduler());
        extra?.Invoke(b);
    });

    [Fact]
    public void FormalityPickerSavesTheChosenFormalityAndHidesFormalityForAnUnsupportedLanguage()
    {
        // The screen is registered both as the page view model and as itself, as a single
        // instance. The screen the test changes is then the one the picker watches.
        using var container = Build(b =>
        {
            b.RegisterInstance<ICurrentUserFeatures>(new ProFeatures());
            b.RegisterType<ImageTranslationScreen>().As<IImageTranslationViewModel>().AsSelf().SingleInstance();
        });
        var screen = container.Resolve<ImageTranslationScreen>();
        // German offers formality, so the picker shows it.
        screen.SelectedTargetLanguage = new CultureViewModel(CultureInfos.German, container.Resolve<ICultures>());
        var picker = container.Resolve<IImageTranslationFormalitiesViewModel>();

        Assert.True(picker.ShowFormality);
        picker.SelectFormalityCommand.Execute(ImageTranslationFormalityViewModel.Formal);
        Assert.Equal(ImageTranslationFormalityViewModel.Formal, picker.SelectedFormality);
        // Choosing a formality is saved at once into the instance preferences.
        Assert.Equal(ImageTranslationFormality.Formal, container.Resolve<IInstancePreferencesHandling>().ImageTranslationLastFormality);

        // The handler is attached only now, so raised holds only the names raised by the switch to
        // English.
        var raised = new List<string?>();
        ((INotifyPropertyChanged)picker).PropertyChanged += (_, e) => raised.Add(e.PropertyName);
        // English has no formality, so the picker must raise ShowFormality and turn it off.
        screen.SelectedTargetLanguage = new CultureViewModel(CultureInfos.English, container.Resolve<ICultures>());
        Assert.Contains(nameof(IImageTranslationFormalitiesViewModel.ShowFormality), raised);
        Assert.False(picker.ShowFormality);
        // A choice made while formality is hidden is dropped and not saved.
        picker.SelectFormalityCommand.Execute(ImageTranslationFormalityViewModel.Informal);
        // The saved value stays Formal from the earlier choice.
        Assert.Equal(ImageTranslationFormality.Formal, container.Resolve<IInstancePreferencesHandling>().ImageTranslationLastFormality);
    }

    [Fact]
    public void ImageTargetLanguageStartsAsTheDocumentTargetLanguageAndShowsItsFormality()
    {
        using var container = Build(b => b.RegisterInstance<ICurrentUserFeatures>(new ProFeatures()));
        // This is set before the picker and the page are resolved, so they are created with German
        // as the document target.
        container.Resolve<IInstancePreferencesHandling>().DocTransLastTargetLanguage = "de";
        var picker = container.Resolve<IImageTranslationFormalitiesViewModel>();
        var page = container.Resolve<IImageTranslationViewModel>();

        // The page must hold the very same instance as the document's selection, not merely an
        // equal one.
        Assert.Same(container.Resolve<ISelectedTargetLanguageViewModel>().SelectedLanguage, page.SelectedTargetLanguage);
        Assert.Contains(page.SelectedTargetLanguage, page.TargetLanguages);
        Assert.True(picker.ShowFormality);
    }

    [Fact]
    public void GlossaryPickerListsTheStandInsGlossaries()
    {
        using var server = new StandInServer().Start();
        // Each pair string has a direction, and each term line has the source and target separated
        // by a tab. Legal has both directions of one pair; Aviation has a single direction.
        var legal = server.Service<GlossaryService>().AddTermbase("Legal", "e", ("de>en", "Vertrag\tcontract"), ("en>de", "contract\tVertrag"));
        server.Service<GlossaryService>().AddTermbase("Aviation", "u", ("en>fr", "wing\taile"));
        using var container = Build(b =>
        {
            b.RegisterInstance<ICurrentUserFeatures>(new ProFeatures());
            // The glossary route is pointed at the local server's address.
            b.RegisterInstance<ISettings>(new Settings { Address = server.HttpUrl, GlossaryRoute = "glossary" });
        });
        var picker = container.Resolve<IImageTranslationGlossariesViewModel>();

        // Switching to the image translation tab starts the glossary loading.
        container.Resolve<IMainWindowStateViewModel>().SelectedTab = MainWindowTab.ImageTranslation;
        // Loading starts at once and ends with IsLoading false, after the list and the saved choice are set.
        for (var waited = 0; (picker.IsLoading || !picker.HasGlossaries) && waited < 20000; waited += 50)
            Thread.Sleep(50);

        // Aviation comes first although Legal was added first, so the list is ordered by title.
        Assert.Equal(["Aviation", "Legal"], picker.Glossaries.Select(glossary => glossary.Title));
        // A pair and its reverse are shown once, as both ways.
        Assert.True(Assert.Single(picker.Glossaries[1].LanguagePairs).IsBidirectional);
        picker.SelectGlossaryCommand.Execute(picker.Glossaries[1]);
        Assert.Equal("Legal", picker.SelectedGlossaryName);
        // The saved choice is the glossary's Id from the server, not its title.
        Assert.Equal(legal.Id, container.Resolve<IInstancePreferencesHandling>().ImageTranslationLastGlossary);
    }

    [Fact]
    public void ScreenCaptureShortcutOpensTheCaptureOnlyWhileSwitchedOn()
    {
        // The factory keeps every tracker created, so the test can press the key itself.
        var keyboard = new KeyboardShortcuts();
        using var container = Build(b =>
        {
            b.RegisterInstance<ITrackShortcutFactory>(keyboard);
            b.RegisterInstance(new CompositeDisposable());
        });
        var preferences = container.Resolve<IUserPreferencesHandling>();
        // Switching on before the listener is resolved makes it track the key as soon as it is
        // created.
        preferences.IsScreenCaptureEnabled = true;
        container.Resolve<IScreenCaptureListener>();
        // Exactly one tracker was created, and it uses the configured key.
        var first = Assert.Single(keyboard.Tracked);
        Assert.Equal(preferences.ScreenCaptureKey, first.Key);

        // The first press opens the capture. Switching off disposes the tracker, so the second
        // press opens nothing.
        first.Press();
        preferences.IsScreenCaptureEnabled = false;
        first.Press();

        Assert.True(first.IsDisposed);
        // Exactly one Show call proves the press after switching off was ignored.
        Assert.Single(container.Resolve<DisplayCalls>(), c => c.Display == typeof(IDisplayScreenCaptureView) && c.Method == nameof(IDisplayScreenCaptureView.Show));
    }

    [Fact]
    public void CloseDialogQuitAndRunInBackgroundGiveTheirResults()
    {
        using var container = Build();
        var dialog = container.Resolve<ICloseDialogViewModel>();
        var closeSignals = 0;
        // Each of the two commands must send one close signal, giving the total of 2.
        using var _ = dialog.ObserveCloseSignals.Subscribe(_ => closeSignals++);

        dialog.SaveChoice = true;
        dialog.QuitCommand.Execute(null);
        // The result pairs the answer with the SaveChoice value at the time of the command.
        Assert.Equal(new CloseDialogResult(CloseDialogAnswer.Quit, true), dialog.Result);

        dialog.SaveChoice = false;
        dialog.RunInBackgroundCommand.Execute(null);
        Assert.Equal(new CloseDialogResult(CloseDialogAnswer.RunInBackground, false), dialog.Result);
        Assert.Equal(2, closeSignals);
    }

    [Fact]
    public void WritableFolderDialogAsksAgainForAFolderThatIsNotWritable()
    {
        // The missing folder does not exist, so it is not writable. The picker answers with it
        // first and with the real folder second.
        var missing = Path.Combine(folder, "missing");
        var writable = Directory.CreateDirectory(Path.Combine(folder, "out")).FullName;
        var picker = new ScriptedFolderDialog(missing, writable);
        using var container = Build(b => b.RegisterInstance<IFolderDialogFactory>(picker));

        // AskInitially opens the picker straight away, without first trying a saved folder.
        var chosen = container.Resolve<IDisplayWritableFolderDialog>().Show(IDisplayWritableFolderDialog.AskFirst.AskInitially);

        Assert.Equal(writable, chosen);
        var texts = container.Resolve<ICurrentTextsViewModel>().CurrentTexts;
        // The first question carries the plain select text and an empty directory. The repeat
        // carries the error text and starts in the rejected folder.
        Assert.Equal([(texts.doctrans_select_target_folder, (string?)string.Empty), (texts.doctrans_select_target_folder_error, missing)], picker.Asked);
        // Only the accepted folder is saved as the last selected folder.
        Assert.Equal(writable, container.Resolve<IInstancePreferencesHandling>().DocTransLastSelectedFolder);
    }

    [Fact]
    public void ProSiteOpensWithItsClickOutStatistic()
    {
        var browser = new RecordingBrowser();
        using var container = Build(b => b.RegisterInstance<IProcessHelper>(browser));
        var statistics = new List<ClickoutStatistic>();
        using var _ = container.Resolve<IEventAggregator>().Observe<ClickoutStatistic>().Subscribe(statistics.Add);

        // The pro site link is opened through the shell recorder, and its statistics go to the
        // event aggregator.
        container.Resolve<IDisplayExternalSites>().ShowProSite(UtmCampaign.QuickTranslatePremium, ViewOpenedKind.Translator);

        var opened = Assert.Single(browser.Opened);
        Assert.StartsWith(container.Resolve<IRouteConfiguration>().ProPageUrl.FullPath, opened.AbsoluteUri);
        // Two statistics are published in order, a general click-out and then the owning-plan one.
        Assert.Equal([ClickoutStatistic.ClickoutType.Other, ClickoutStatistic.ClickoutType.OwningPlan], statistics.Select(s => s.Type));
        Assert.Contains("utm_campaign=quick_translate_premium", opened.Query);
        // The query carries the cid of the second statistic, linking the visit to that event.
        Assert.Contains("cid=" + statistics[1].Cid, opened.Query);
        Assert.Equal(ViewOpenedKind.Translator, statistics[1].ViewOpenedKind);
    }

    [Fact]
    public void ExternalSiteOfAnotherHostIsNotOpened()
    {
        var browser = new RecordingBrowser();
        using var container = Build(b => b.RegisterInstance<IProcessHelper>(browser));
        var statistics = new List<ClickoutStatistic>();
        using var _ = container.Resolve<IEventAggregator>().Observe<ClickoutStatistic>().Subscribe(statistics.Add);
        var sites = container.Resolve<IDisplayExternalSites>();

        // This host only begins with the allowed domain's name but belongs to another domain. It
        // is not opened, and no statistic is sent.
        sites.ShowExternalSite("https://deepl.com.example.org/", ViewOpenedKind.Translator);
        Assert.Empty(browser.Opened);
        Assert.Empty(statistics);

        // A subdomain of the allowed domain is opened, and its statistic keeps the full address
        // with the query.
        sites.ShowExternalSite("https://support.deepl.com/page", ViewOpenedKind.Translator);
        Assert.Equal("https://support.deepl.com/page", Assert.Single(browser.Opened).AbsoluteUri);
        Assert.Equal("https://support.deepl.com/page", Assert.Single(statistics).VisitedUrl.FullPathWithQuery);
    }

    [Fact]
    public void PdfTextGoesJoinedToTheTranslatorWithItsStatistic()
    {
        // The proxy stands in for the translator bridge and collects every call with its
        // arguments.
        var bridge = Recording<ITranslatorBridge>.Create(out var bridgeCalls);
        using var container = Build(b =>
        {
            // The detector always answers with two pages, a page count of 2 and German as the OCR
            // language.
            b.RegisterInstance<IPdfTextDetector>(new PdfPagesDetector(PdfTextDetectionResult.Success(["first page", "second page"], 2, [CultureInfos.German], "a.pdf")));
            b.RegisterInstance(bridge);
            b.RegisterInstance(new CompositeDisposable());
        });
        var events = container.Resolve<IEventAggregator>();
        var statistics = new List<PdfDetectionStatistic>();
        using var _ = events.Observe<PdfDetectionStatistic>().Subscribe(statistics.Add);
        // Resolving the view model subscribes it to OcrPdfFile events.
        container.Resolve<IPdfTextDetectionViewModel>();

        // The detector's task is already complete, so the assertions below follow without waiting.
        events.Publish(new OcrPdfFile("a.pdf"));

        var call = Assert.Single(bridgeCalls);
        // The page texts are joined with a single newline.
        Assert.Equal((nameof(ITranslatorBridge.SetSourceTextAsync), "first page\nsecond page"), (call.Method, call.Arguments[0]));
        var statistic = Assert.Single(statistics);
        // "first page" has 10 characters and "second page" has 11, and the joining newline adds 1,
        // giving 22.
        Assert.Equal((22, 2), (statistic.CharacterCount, statistic.PageCount));
        Assert.Equal([CultureInfos.German], statistic.OcrLanguages);
        // A progress dialog is shown while the file is read.
        Assert.Contains(container.Resolve<DisplayCalls>(), c => c.Display == typeof(IDisplayProgressDialog) && c.Method == nameof(IDisplayProgressDialog.Show));
    }

    [Fact]
    public void PdfTextDetectionFailureShowsTheNotification()
    {
        var bridge = Recording<ITranslatorBridge>.Create(out var bridgeCalls);
        using var container = Build(b =>
        {
            b.RegisterInstance<IPdfTextDetector>(new PdfPagesDetector(PdfTextDetectionResult.Failed("a.pdf")));
            b.RegisterInstance(bridge);
            b.RegisterInstance(new CompositeDisposable());
        });
        var events = container.Resolve<IEventAggregator>();
        var notifications = new List<Notification>();
        using var _ = events.Observe<Notification>().Subscribe(notifications.Add);
        container.Resolve<IPdfTextDetectionViewModel>();

        events.Publish(new OcrPdfFile("a.pdf"));

        // On failure nothing reaches the translator; only the failure notification is published.
        Assert.Empty(bridgeCalls);
        Assert.Equal(container.Resolve<ICurrentTextsViewModel>().CurrentTexts.ocr_pdf_failed, Assert.Single(notifications).Message);
    }

    [Fact]
    public void APdfDroppedAgainWhileItIsReadAfterCancellingAnotherIsNotReadTwice()
    {
        // This detector never finishes a file until its token is cancelled.
        var detector = new WaitingDetector();
        using var container = Build(b =>
        {
            b.RegisterInstance<IPdfTextDetector>(detector);
            b.RegisterInstance(Recording<ITranslatorBridge>.Create(out _));
            b.RegisterInstance(new CompositeDisposable());
        });
        var events = container.Resolve<IEventAggregator>();
        container.Resolve<IPdfTextDetectionViewModel>();

        // b.pdf cancels the run for a.pdf and starts its own. The pause lets a's cancelled result
        // come back, and then b.pdf, still being read, is dropped again.
        events.Publish(new OcrPdfFile("a.pdf"));
        events.Publish(new OcrPdfFile("b.pdf"));
        Thread.Sleep(300);
        events.Publish(new OcrPdfFile("b.pdf"));

        // Each file was read only once, in the order dropped.
        Assert.Equal(["a.pdf", "b.pdf"], detector.Files);
    }

    [Fact]
    public void TheDocumentPromotionBannerShowsForAnAnonymousUserAndHidesWhenClosed()
    {
        // No user features are registered here, so the user is anonymous.
        using var container = Build();
        var banner = container.Resolve<IDocumentTranslatePromotionBannerViewModel>();
        Assert.True(banner.IsPromotionBannerVisible);

        banner.OnCloseCommand.Execute(null);

        Assert.False(banner.IsPromotionBannerVisible);
        // Closing stores a timestamp, so the banner's close time is no longer MinValue.
        Assert.NotEqual(DateTimeOffset.MinValue, container.Resolve<IDialogConfigurationHandling>().DocumentTranslationTabPromotionBannerCloseTimestamp);
    }

    private sealed class ImmediateMainScheduler : IHaveMainScheduler
    {
        /// <summary>
        /// ImmediateScheduler runs scheduled work synchronously on the calling thread.
        /// </summary>
        public IScheduler MainScheduler => ImmediateScheduler.Instance;
    }

    /// <summary>A pro user who may choose the formality and glossaries.</summary>
    private sealed class ProFeatures : ICurrentUserFeatures
    {
        /// <summary>
        /// Pro service level for both the translator and document translation, with formality
        /// allowed.
        /// </summary>
        public UserFeatures UserFeatures { get; } = new()
        {
            Translator = new UserFeaturesTranslator { ServiceLevel = UserFeaturesServiceLevel.Pro },
            DocumentTranslation = new UserFeaturesDocumentTranslation { ServiceLevel = UserFeaturesServiceLevel.Pro, CanUseFormality = true },
        };

        /// <summary>
        /// Never emits, so the features never change during a test.
        /// </summary>
        public IObservable<UserFeatures> ObserveUserFeatureChanges => Observable.Never<UserFeatures>();
    }

    /// <summary>The image translation screen's target language, which the user changes.</summary>
    public sealed class ImageTranslationScreen : IImageTranslationViewModel
    {
        /// <summary>
        /// Holds null until the test sets a language.
        /// </summary>
        private CultureViewModel selectedTargetLanguage = null!;

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// An empty list, which the formality tests do not need.
        /// </summary>
        public CultureViewModel[] TargetLanguages => [];

        public CultureViewModel SelectedTargetLanguage
        {
            get => selectedTargetLanguage;
            set
            {
                selectedTargetLanguage = value;
                // The picker listens to this event to recompute ShowFormality.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedTargetLanguage)));
            }
        }
    }

    /// <summary>The text detection of the App (Windows' OCR), giving a result it has made.</summary>
    private sealed class PdfPagesDetector(PdfTextDetectionResult result) : IPdfTextDetector
    {
        /// <summary>
        /// Every file gets the same, already completed result.
        /// </summary>
        public Task<PdfTextDetectionResult> DetectTextFromPdfAsync(string pdfFilename, IEnumerable<CultureInfo> detectionLanguages, CancellationToken token = default)
            => Task.FromResult(result);
    }

    /// <summary>The text detection of the App, still reading each file until its run is cancelled, then answering later.</summary>
    private sealed class WaitingDetector : IPdfTextDetector
    {
        public List<string> Files { get; } = [];

        public async Task<PdfTextDetectionResult> DetectTextFromPdfAsync(string pdfFilename, IEnumerable<CultureInfo> detectionLanguages, CancellationToken token = default)
        {
            // The file is recorded before waiting, so a dropped file that is cancelled still
            // appears in Files.
            Files.Add(pdfFilename);
            // RunContinuationsAsynchronously keeps the rest of this method from running inline
            // inside the cancelling call.
            var cancelled = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
            // The registration is disposed once the wait ends, so the callback cannot run again.
            using (token.Register(() => cancelled.SetResult()))
                await cancelled.Task;
            return PdfTextDetectionResult.Cancelled(pdfFilename);
        }
    }

    /// <summary>A stand-in for an interface that keeps the calls made on it (the translator bridge talks to the web page).</summary>
    public class Recording<T> : DispatchProxy where T : class
    {
        /// <summary>
        /// Set by Create right after the proxy exists and shared with the caller's out list.
        /// </summary>
        private List<(string Method, object?[] Arguments)> calls = null!;

        public static T Create(out List<(string Method, object?[] Arguments)> calls)
        {
            // The proxy is a T implemented by Recording<T>. The cast goes through object because
            // the two types are unrelated at compile time.
            var proxy = DispatchProxy.Create<T, Recording<T>>();
            calls = ((Recording<T>)(object)proxy).calls = [];
            return proxy;
        }

        protected override object? Invoke(MethodInfo? method, object?[]? args)
        {
            // A parameterless call passes null args, which is stored as an empty array.
            calls.Add((method!.Name, args ?? []));
            // Methods returning Task get a completed task; every other return type gets null.
            return method.ReturnType == typeof(Task) ? Task.CompletedTask : null;
        }
    }

    /// <summary>The keyboard hook of the App: each tracked key is pressed by the test.</summary>
    private sealed class KeyboardShortcuts : ITrackShortcutFactory
    {
        public List<TrackedKey> Tracked { get; } = [];

        /// <summary>
        /// Each tracker created is kept in Tracked, in creation order.
        /// </summary>
        public ITrackShortcut CreateSingleKeyTrackShortcut(int virtualKey)
        {
            var key = new TrackedKey(virtualKey);
            Tracked.Add(key);
            return key;
        }
    }

    private sealed class TrackedKey(int key) : ITrackShortcut
    {
        /// <summary>
        /// The Subject delivers each Press to the subscribers synchronously.
        /// </summary>
        private readonly Subject<Unit> presses = new();

        public int Key { get; } = key;
        public bool IsDisposed { get; private set; }
        public IObservable<Unit> ObserveShortcutTriggering => presses;
        public void Press() => presses.OnNext(Unit.Default);
        /// <summary>
        /// Dispose only sets the flag; Press still emits afterwards.
        /// </summary>
        public void Dispose() => IsDisposed = true;
    }

    /// <summary>The shell, which would open the address in the browser.</summary>
    private sealed class RecordingBrowser : IProcessHelper
    {
        /// <summary>
        /// Only opening a website is recorded. The other members throw, so any unexpected use fails
        /// the test.
        /// </summary>
        public List<Uri> Opened { get; } = [];
        public void OpenExternalWebsite(Uri uri) => Opened.Add(uri);
        public void OpenFolder(string directory) => throw new NotSupportedException();
        public void OpenFile(string file) => throw new NotSupportedException();
        public void Open(string target) => throw new NotSupportedException();
    }

    /// <summary>The system's folder picker, answered with the given folders in turn.</summary>
    internal sealed class ScriptedFolderDialog(params string[] answers) : IFolderDialogFactory, IFolderDialog
    {
        /// <summary>
        /// Answers are given in the order passed. A question beyond the last answer makes Dequeue
        /// throw InvalidOperationException.
        /// </summary>
        private readonly Queue<string> answers = new(answers);

        public List<(string Description, string? Directory)> Asked { get; } = [];

        /// <summary>
        /// It returns itself, so Asked records the questions of every dialog created.
        /// </summary>
        public IFolderDialog Create() => this;

        public string Show(string description, string? directory)
        {
            Asked.Add((description, directory));
            return answers.Dequeue();
        }
    }
}
