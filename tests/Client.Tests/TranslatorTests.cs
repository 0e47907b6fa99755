/*
 * Exercises the translator page's bridge and the view models around it through the program's
 * container. The areas covered are saving and loading translations, page analytics, the A/B
 * experiments cookie, the session cookie on sign-in and sign-out, the survey balloon, the sign-up
 * page's states, and pasting an applied translation. Bridge binds the bridge to PageStandIn, which
 * keeps every script the bridge runs, and reports the page ready. Containers use a per-instance
 * folder, so a second container in the same test reads the first one's files.
 */
using System.Dynamic;
using System.Reactive.Concurrency;
using Autofac;
using DeepL.Models.ABExperimentation;
using DeepL.Models.Account;
using DeepL.Models.App;
using DeepL.Models.Translator;
using DeepL.Models.Routing;
using DeepL.Models.SavedTranslations;
using DeepL.Models.Statistics.Domain;
using DeepL.Utilities.ABExperimentation;
using DeepL.Utilities.Events;
using DeepL.Utilities.Http;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Native;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.App;
using DeepL.ViewModels.Installer;
using DeepL.ViewModels.Browser.Cookies;
using DeepL.ViewModels.MainWindow.Display;
using DeepL.ViewModels.SavedTranslations.Display;
using DeepL.ViewModels.Settings;
using DeepL.ViewModels.SignUp;
using DeepL.ViewModels.Translator;
using DeepL.ViewModels.Translator.Browser;
using StandIn;
using Xunit;

namespace Client.Tests;

public sealed class TranslatorTests : IDisposable
{
    private readonly string root = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
    private readonly TestLogger logger = new();
    /// <summary>
    /// Shared by every bridge in a test, so the scripts of all containers end up in one list.
    /// </summary>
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
        // Cast to the class to reach the public methods the page calls; BrowserInitialized with an
        // empty JSON object reports the page ready.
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
            // An ExpandoObject gives the bridge the dynamic members a page object would have,
            // under the same camelCase names.
            dynamic item = new ExpandoObject();
            item.sourceLanguage = "EN";
            item.targetLanguage = "DE";
            item.sourceText = "Good morning";
            item.targetText = "Guten Morgen";
            item.payload = new ExpandoObject();
            item.payload.formality = "more";

            // Returns true once the translation is stored.
            Assert.True(bridge.SaveTranslation(item));
            bridge.ShowTranslations();

            // Showing the translations becomes one display call on
            // IDisplaySavedTranslations.Display in text translation mode.
            var display = Assert.Single(container.Resolve<DisplayCalls>());
            Assert.Equal((typeof(IDisplaySavedTranslations), "Display"), (display.Display, display.Method));
            Assert.Equal(SavedTranslationsDisplayMode.TextTranslation, display.Arguments[0]);
        }

        // Read back from the database by a new container, as after a restart.
        using (var container = Container())
        {
            // The first container is disposed by now, and this one reads the same database under
            // root.
            saved = Assert.Single(container.Resolve<ISavedTranslationsHandling>().SavedTranslations);
            await Bridge(container).LoadTranslation(saved);
        }
        // The loaded item goes back to the page as a loadTranslation call, with the payload still
        // nested.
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

        // Without a target language and target text the item is refused, and nothing is stored.
        Assert.False(Bridge(container).SaveTranslation(item));
        Assert.Empty(container.Resolve<ISavedTranslationsHandling>().SavedTranslations);
    }

    [Fact]
    public void AnalyticsEventOfThePageBecomesExternalStatistic()
    {
        using var container = Container();
        var published = new List<ExternalStatistic>();
        // Subscribed before the event, so the published statistic is caught.
        using var subscription = container.Resolve<IEventAggregator>().Observe<ExternalStatistic>().Subscribe(published.Add);
        dynamic analyticsEvent = new ExpandoObject();
        analyticsEvent.EventName = "translation_copied";
        // The member names EventName and Characters become eventName and characters in the
        // payload, and the number stays a number.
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

        // Given with id 7 before id 2, to show that the cookie orders entries by id.
        sender.SendToWeb([new AbExperiment(7, "dark_mode", AbVariant.B, 3, AbExperimentType.Web),
                          new AbExperiment(2, "new_footer", AbVariant.A, 1, AbExperimentType.Web)]);

        Assert.NotNull(cookie);
        Assert.Equal("releaseGroups", cookie.Name);
        // Each entry is id, name, variant number (A gives 1, B gives 2) and the fourth argument,
        // joined by dots, with entries joined by underscores: 2.new_footer.1.1 then
        // 7.dark_mode.2.3.
        Assert.Equal("2.new_footer.1.1_7.dark_mode.2.3", cookie.Value);
        // The cookie lives for more than 29 days.
        Assert.True(cookie.Expires > DateTime.Now.AddDays(29));
        Assert.Equal(AbVariant.B, sender.SendVariants["dark_mode"]);
    }

    [Fact]
    public async Task ThePageGetsTheSessionCookieOnSignInAndLosesItOnSignOutWithAReload()
    {
        using var server = new StandInServer().Start();
        using var container = Container(b =>
        {
            b.RegisterInstance(new Settings { Address = server.HttpUrl, AccountServiceRoute = $"http://127.0.0.1:{server.GrpcPort}/" }).As<ISettings>();
            // The main scheduler runs its work immediately, so its effects are visible as soon as
            // each call returns.
            b.RegisterInstance(new ImmediateMainScheduler()).As<IHaveMainScheduler>();
            // One instance serves both as itself and as ISetSessionCookie, so the cookies read
            // below are the ones the program writes.
            b.RegisterType<CookieStoreBrowser>().AsSelf().As<ISetSessionCookie>().SingleInstance();
        });
        // Created with the main window at start.
        container.Resolve<LoginObserver>();
        // The sign-out reload is expected from this class; without resolving it, the reload count
        // would stay zero.
        container.Resolve<LogoutBrowserReloadWorkaround>();
        var reloads = 0;
        using var subscription = container.Resolve<IWebViewRefresh>().ObserveRefreshRequest.Subscribe(_ => reloads++);
        var login = container.Resolve<LoginFacade>();
        var cookies = container.Resolve<CookieStoreBrowser>().Cookies;

        await login.LoginAsync();
        // Signing in writes a non-empty dl_session cookie without reloading the page.
        Assert.NotEmpty(cookies["dl_session"]);
        Assert.Equal(0, reloads);

        login.LogoutAndShowLogin();
        // Signing out writes the same cookie name with an empty value and asks for exactly one
        // reload.
        Assert.Empty(cookies["dl_session"]);
        Assert.Equal(1, reloads);
    }

    [Fact]
    public void TheSurveyBalloonShowsAfterATranslationWhereItsExperimentAsksAndOpensTheSurvey()
    {
        using var container = Container(b => b.RegisterInstance(new ImmediateMainScheduler()).As<IHaveMainScheduler>());
        // Overwrites flag 2754 with variant B; the test name requires it to ask for the survey.
        container.Resolve<IAbFlagSystemOverwriteContainer>().Overwrite("DNA-2754", 2754, AbVariant.B);
        var statistics = new List<SurveyStatistic>();
        using var subscription = container.Resolve<IEventAggregator>().Observe<SurveyStatistic>().Subscribe(statistics.Add);
        // The translator view shows it.
        var balloon = container.Resolve<IWebSurveyBaloonViewModel>();

        Bridge(container).OnTranslationReady("Guten Morgen");
        // The balloon appears asynchronously, so this polls in 50 ms steps for up to 20 seconds.
        for (var waited = 0; !balloon.IsSurveyBaloonVisible && waited < 20000; waited += 50)
            Thread.Sleep(50);
        Assert.True(balloon.IsSurveyBaloonVisible);
        // Opening the survey hides the balloon and publishes Clicked after Shown.
        balloon.ShowSurveyCommand.Execute(null);

        Assert.False(balloon.IsSurveyBaloonVisible);
        Assert.Equal([SurveyStatistic.SurveyStatisticType.Shown, SurveyStatistic.SurveyStatisticType.Clicked], statistics.Select(s => s.Type));
    }

    /// <summary>The translator browser's cookie store (the browser is App only), written as the browser writes the session cookie.</summary>
    private sealed class CookieStoreBrowser(ISessionCookieFactory sessionCookieFactory) : ISetSessionCookie
    {
        public Dictionary<string, string> Cookies { get; } = [];

        public void SetSessionCookie()
        {
            ICookie cookie = sessionCookieFactory.CreateSessionCookie();
            // Keyed by cookie name, so a later write of the same cookie replaces the earlier
            // value.
            Cookies[cookie.Name] = cookie.Value;
        }
    }

    [Fact]
    public void SignUpEndsInSuccessOnTheSignupSuccessfulAddress()
    {
        using var container = Container(SignUpHost);
        var statistics = new List<SignUpStatistic>();
        using var subscription = container.Resolve<IEventAggregator>().Observe<SignUpStatistic>().Subscribe(statistics.Add);
        // As the sign-up display creates it, for the campaign that led there.
        var signUp = container.Resolve<Func<string, ISignUpViewModel>>()("quick_translate");
        // The sign-up URL serves as the base, so the relative paths below resolve on the sign-up
        // host.
        var page = new Uri(signUp.Url);

        signUp.ProcessRequest(new Uri(page, "/signup"));
        Assert.Equal(SignUpBrowserState.PageReady, signUp.SignUpBrowserState);
        // The signup_successful fragment ends in success and publishes one SignUpSucceeded.
        signUp.ProcessRequest(new Uri(page, "/signup#signup_successful"));
        // After success, neither a page error nor a login address changes anything.
        signUp.SignUpBrowserState = SignUpBrowserState.PageError;
        // Success is final: neither the page error set above nor the login address changes the
        // state or shows anything.
        signUp.ProcessRequest(new Uri(page, "/login"));

        Assert.Equal(SignUpBrowserState.SignUpSuccess, signUp.SignUpBrowserState);
        Assert.Equal([SignUpStatistic.Action.SignUpSucceeded], statistics.Select(s => s.UserAction));
        Assert.Empty(container.Resolve<DisplayCalls>());
        // The sign-up URL begins with the sign-up page route.
        Assert.StartsWith(container.Resolve<IRouter>().Routes.SignUpPageUrl.FullPath, signUp.Url);
    }

    [Fact]
    public void SignUpSwitchesToTheLoginOnTheLoginAddress()
    {
        using var container = Container(SignUpHost);
        var signUp = container.Resolve<Func<string, ISignUpViewModel>>()("quick_translate");
        var closed = 0;
        using var subscription = signUp.ObserveCloseSignal.Subscribe(_ => closed++);

        // A login address, even with a query, closes the sign-up once and shows the main window's
        // login page.
        signUp.ProcessRequest(new Uri(new Uri(signUp.Url), "/login?redirect=app"));

        Assert.Equal(1, closed);
        var login = Assert.Single(container.Resolve<DisplayCalls>());
        Assert.Equal(("ShowWithMainWindow", (object?)MainWindowPage.Login), (login.Method, login.Arguments[0]));
    }

    [Fact]
    public void AppliedTranslationIsPastedWithTheFooterForSignedOutUsers()
    {
        var clipboard = new ClipboardStandIn();
        using var container = Container(b =>
        {
            // The logging decorator wraps the text writer (a special case for the registration).
            b.RegisterType<DeepL.Models.Translator.TextWriter>().As<ITextWriter>();
            b.RegisterInstance(clipboard).As<IClipboardNative>();
            b.RegisterInstance(new ForegroundWindowStandIn()).As<INativeMethods>();
            b.RegisterInstance(new ImmediateMainScheduler()).As<IHaveMainScheduler>();
        });
        // The translator tab, as the main window creates it, listens to the bridge.
        container.Resolve<IWebViewViewModel>();
        var inserts = new List<InsertStatistic>();
        using var subscription = container.Resolve<IEventAggregator>().Observe<InsertStatistic>().Subscribe(inserts.Add);
        var minimized = 0;
        using var minimizing = container.Resolve<IObserveMainWindowRequests>().ObserveMinimizeMainWindowRequest.Subscribe(_ => minimized++);
        // The text is 2001 characters long.
        string translation = new('a', 2001);

        Bridge(container).ApplyTranslatedText("{\"targetLang\":\"DE\",\"translatedText\":\"" + translation + "\"}");

        // Signed out (the stand-in login starts signed out) and over 2000 characters: the footer is added.
        string copied = Assert.Single(clipboard.Copied);
        // The copied text is the translation, a newline, the footer line and two more newlines.
        Assert.Equal(translation + Environment.NewLine + "*** Translated with the free version ***" + Environment.NewLine + Environment.NewLine, copied);
        Assert.Equal(1, clipboard.Pastes);
        // Exactly one paste and one insert statistic for the single applied translation.
        Assert.Single(inserts);
        // Minimized, so the focus goes back to the application the text was pasted into.
        Assert.Equal(1, minimized);
    }

    private sealed class ClipboardStandIn : IClipboardNative
    {
        public List<string> Copied { get; } = [];
        public int Pastes { get; private set; }

        public void Copy(string text) => Copied.Add(text);

        public void Paste() => Pastes++;
    }

    /// <summary>Windows as the text writer sees it: the window to paste into can be brought forward.</summary>
    private sealed class ForegroundWindowStandIn : INativeMethods
    {
        public bool SetForegroundWindow(IntPtr windowHandle) => true;
        public IntPtr GetFocusedWindow() => IntPtr.Zero;
        public bool IsChildWindow(IntPtr parentWindowHandle, IntPtr windowHandle) => false;
        public void SendWindowToBack(IntPtr windowHandle) { }
        public void SetWindowTransitionsDisabled(IntPtr windowHandle, bool disabled) { }
        public bool VerifyEmbeddedSignature(string filePath) => true;
    }

    /// <summary>What the App adds for the sign-up page: its main scheduler and the restart.</summary>
    private static void SignUpHost(ContainerBuilder builder)
    {
        builder.RegisterInstance(new ImmediateMainScheduler()).As<IHaveMainScheduler>();
        builder.RegisterInstance(new RestartStandIn()).As<IRestart>();
    }

    private sealed class RestartStandIn : IRestart
    {
        /// <summary>
        /// Throws, so a restart from the sign-up flow fails the test.
        /// </summary>
        public void Restart(RestartAdminMode restartAdminMode = RestartAdminMode.DoNotRestartAsAdmin) => throw new InvalidOperationException("The sign-up page does not restart the app.");
    }

    private sealed class ImmediateMainScheduler : IHaveMainScheduler
    {
        /// <summary>
        /// Runs scheduled work at once on the calling thread.
        /// </summary>
        public IScheduler MainScheduler => ImmediateScheduler.Instance;
    }

    /// <summary>
    /// The translator page as the bridge sees it through its browser: it keeps the scripts it is
    /// given. (The page host itself is a WinForms control, App only.)
    /// </summary>
    private sealed class PageStandIn : IBrowserOwner
    {
        public List<string> Scripts { get; } = [];

        /// <summary>
        /// Always active at about:blank, and BrowserStatusChanged is never raised.
        /// </summary>
        public BrowserStatus BrowserStatus { get; } = BrowserStatus.CreateActive("about:blank");

        public event EventHandler<BrowserStatusChangedEventArgs>? BrowserStatusChanged;

        public Task<JavascriptResponse> EvaluateJavaScriptAsync(string script)
        {
            Scripts.Add(script);
            // Every evaluation is recorded and answered with an empty result.
            return Task.FromResult(new JavascriptResponse(string.Empty, false, null!));
        }

        public Task ExecuteJavaScriptAsync(string script)
        {
            Scripts.Add(script);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The binding is ignored; the tests call the bridge's methods directly instead.
        /// </summary>
        public void RegisterJavaScriptRepository(string name, object objectToBind, bool isAsync = true)
        {
        }
    }
}
