using Autofac;
using DeepL.Utilities.DI;
using Xunit;

namespace Client.Tests;

public class ContainerTests
{
    /// <summary>The main view models and services of every part in the build; each part adds its own.</summary>
    public static readonly TheoryData<Type> Resolvable = new()
    {
        typeof(DeepL.ViewModels.TranslationHistory.ITranslationHistoryViewModel),
        typeof(DeepL.ViewModels.DocumentTranslation.Pdf.PdfDocumentTranslateViewModel),
        typeof(DeepL.ViewModels.Statistics.StatisticHub),
        typeof(DeepL.ViewModels.HiddenMenu.HiddenMenuViewModel),
        typeof(DeepL.Models.ABExperimentation.IAbManageExperiments),
        typeof(DeepL.Utilities.IDevOutput),
        typeof(DeepL.ViewModels.Close.ICloseDialogViewModel),
        typeof(DeepL.ViewModels.Dialogs.Display.IDisplayExternalSites),
        typeof(DeepL.ViewModels.Dialogs.Display.IMessageBoxButtonInfoFactory),
        typeof(DeepL.ViewModels.ImageTranslation.IImageTranslationGlossariesViewModel),
        typeof(DeepL.ViewModels.ImageTranslation.IImageTranslationFormalitiesViewModel),
        typeof(DeepL.Models.SavedTranslations.ISavedTranslationsHandling),
        typeof(DeepL.ViewModels.Translator.ICheckLoginStatus),
        typeof(DeepL.ViewModels.Translator.ITranslatorBridge),
        typeof(DeepL.ViewModels.Translator.ITextTranslatorViewModel),
        typeof(DeepL.ViewModels.Translator.Bridge.ITextTranslatorBridge),
        typeof(DeepL.ViewModels.Translator.Browser.IWebDownloadViewModel),
        typeof(DeepL.ViewModels.Translator.Browser.IWebSurveyBaloonViewModel),
        typeof(DeepL.ViewModels.Oidc.IDeepLUserAgentViewModel),
        typeof(DeepL.ViewModels.OptionsHandling.ICefConfigurationHandlingProxy),
        typeof(DeepL.Models.App.IAppSpecificPaths),
        typeof(DeepL.Models.Routing.IRouter),
        typeof(DeepL.Models.OptionsHandling.IUserProxyHandling),
        typeof(DeepL.Models.Session.ISessionManager),
        typeof(DeepL.Models.Oidc.Api.ICurrentUserFeatures),
        typeof(DeepL.Utilities.Integrity.IDamagedStoreDiagnosis),
        typeof(DeepL.Utilities.Program.IExeStartFromUserDetector),
        typeof(DeepL.Utilities.BrExt.INativeMessagingCommunication),
        typeof(DeepL.ViewModels.Assistant.IAssistantListener),
        typeof(DeepL.ViewModels.Settings.ISettingsVersionChecker),
        typeof(DeepL.ViewModels.Settings.IRouteConfigurationErrorChecker),
        typeof(DeepL.ViewModels.App.IAppInfoViewModel),
        typeof(DeepL.ViewModels.MainWindow.IMainWindowStateViewModel),
        typeof(DeepL.ViewModels.MainWindow.IMainWindowTitleViewModel),
        typeof(DeepL.ViewModels.MainWindow.IVoicePageViewModel),
        typeof(DeepL.ViewModels.MainWindow.MenuBarViewModel),
        typeof(DeepL.ViewModels.MainWindow.IMainWindowHiddenMenuViewModel),
        typeof(DeepL.ViewModels.MainWindow.IMainWindowViewModel),
        typeof(DeepL.ViewModels.MainWindow.Display.IObserveMainWindowRequests),
        typeof(DeepL.Models.Tooling.IToolingServiceFactory),
        typeof(DeepL.ViewModels.ContextualPopup.Display.IDisplayContextualPopup),
        typeof(DeepL.ViewModels.QuickTranslate.Statistics.IQuickTranslateTrackerFactory),
        typeof(DeepL.Models.DocumentTranslation.IDocumentScheduler),
        typeof(DeepL.Models.DocumentTranslation.Plans.ICurrentDocumentTranslationPlan),
        typeof(DeepL.Models.DocumentTranslation.ISavedDocumentTranslationsHandling),
        typeof(DeepL.ViewModels.DocumentTranslation.IDocTransMigrationViewModel),
        typeof(DeepL.ViewModels.DocumentTranslation.Quota.IDocumentTranslateQuotaViewModel),
        typeof(DeepL.ViewModels.DocumentTranslation.FileSize.IFileTooLargeGenericFreeViewModel),
        typeof(DeepL.ViewModels.DocumentTranslation.IPendingFilesViewModel),
        typeof(DeepL.ViewModels.DocumentTranslation.Glossary.IGlossariesViewModel),
        typeof(DeepL.ViewModels.DocumentTranslation.LanguageSelection.IDocumentSourceSelectionViewModel),
    };

    /// <summary>The container over Core, as the program builds it, with the test's stand-ins for what the App adds.</summary>
    internal static IContainer Build(Action<ContainerBuilder>? extra = null)
    {
        // Each call makes a new builder, so no registration or instance is shared between tests or
        // between theory cases.
        var builder = new ContainerBuilder();
        builder.RegisterAssemblies(typeof(ContainerRegistration).Assembly);
        // Each container keeps its files (options, databases) in a folder of its own, so that tests
        // running at once share none; a test may give its own folder.
        builder.RegisterInstance(new DeepL.ViewModels.App.AppSpecificPaths(
            Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N")))).As<DeepL.Models.App.IAppSpecificPaths>();
        // The UI thread the App gives: here a thread of the container's own, ended with it.
        builder.Register(_ => new MainThread()).As<DeepL.Utilities.Scheduling.IHaveMainScheduler>().SingleInstance();
        builder.RegisterInstance(new DisplayCalls());
        builder.RegisterSource(new DisplayStandInSource());
        // The extra registrations run after the defaults; in Autofac the last registration of a
        // service wins, so a test can replace, for example, IAppSpecificPaths here.
        extra?.Invoke(builder);
        return builder.Build();
    }

    /// <summary>Work still queued when the container is disposed meets disposed objects: it is dropped.</summary>
    private sealed class MainThread : DeepL.Utilities.Scheduling.IHaveMainScheduler, IDisposable
    {
        /// <summary>
        /// The event loop runs all queued work on one dedicated thread, in the order it was queued.
        /// </summary>
        private readonly System.Reactive.Concurrency.EventLoopScheduler scheduler = new();
        /// <summary>
        /// The flag is set on the thread that disposes the container and read on the scheduler's
        /// thread, hence volatile.
        /// </summary>
        private volatile bool disposed;
        /// <summary>
        /// Catch hands each ObjectDisposedException thrown by scheduled work to the handler.
        /// Returning true marks it handled, so after Dispose the work is silently dropped. Before
        /// Dispose the handler returns false, and the exception is thrown on as usual.
        /// </summary>
        public MainThread() => MainScheduler = System.Reactive.Concurrency.Scheduler.Catch<ObjectDisposedException>(scheduler, _ => disposed);
        public System.Reactive.Concurrency.IScheduler MainScheduler { get; }
        /// <summary>
        /// Autofac calls this when the container is disposed, because the instance was made by a
        /// SingleInstance registration. From then on, later failures of queued work are swallowed.
        /// </summary>
        public void Dispose() => disposed = true;
    }

    [Theory]
    [MemberData(nameof(Resolvable))]
    public void EachPartsViewModelsResolve(Type type)
    {
        using IContainer container = Build();
        // Resolve throws if the type, or anything in its constructor chain, has no registration.
        // Each type gets its own container, so one failing type does not affect the others.
        Assert.NotNull(container.Resolve(type));
    }

    [Fact]
    public void MarkedClassesAreSingleInstancesAndScopeInstancesPerScope()
    {
        using IContainer container = Build(b => b.RegisterAssemblies(typeof(ContainerTests).Assembly));
        // A class marked [Singleton] comes from the root, so two resolves give one instance.
        Assert.Same(container.Resolve<SingleMarked>(), container.Resolve<SingleMarked>());
        // A class with no mark is created anew on every resolve.
        Assert.NotSame(container.Resolve<Plain>(), container.Resolve<Plain>());
        using ILifetimeScope scope = container.BeginLifetimeScope();
        // An IScopeInstance is shared within one lifetime scope.
        Assert.Same(scope.Resolve<PerScope>(), scope.Resolve<PerScope>());
        // The root container is a different scope from the one above, so it has its own PerScope.
        Assert.NotSame(scope.Resolve<PerScope>(), container.Resolve<PerScope>());
        var root = container.Resolve<Root>();
        // Each resolve of an ITransientScopeRoot opens a new scope for its dependencies, so two
        // Roots never share a PerScope.
        Assert.NotSame(root.Scoped, container.Resolve<Root>().Scoped);
    }

    [Fact]
    public void AScopeRootGetsItsFactorysArgumentsAndDisposesOnlyItsOwnScope()
    {
        using IContainer container = Build(b => b.RegisterAssemblies(typeof(ContainerTests).Assembly));
        var request = new DeepL.ViewModels.ContextualPopup.Display.ContextualPopupRequest { SourceText = "Hallo" };
        // Autofac's Func<TArg, T> factory passes the argument to the constructor parameter of that
        // type, here Popup's request. The scope root's own scope supplies the other parameters,
        // and its IDisposable.
        var popup = container.Resolve<Func<DeepL.ViewModels.ContextualPopup.Display.ContextualPopupRequest, Popup>>()(request);
        Assert.Same(request, popup.Request);
        // Disposing the handle ends the popup's scope and disposes the instances that scope
        // created.
        popup.ScopeDisposable.Dispose();
        Assert.True(popup.Scoped.Disposed);
        // The singleton was taken from the root, not from the popup's scope, so it outlives the
        // scope.
        Assert.False(popup.Single.Disposed);
    }

    /// <summary>
    /// Disposed records whether the container or scope has ended this instance.
    /// </summary>
    [Singleton] public class SingleMarked : IDisposable
    {
        public bool Disposed { get; private set; }
        public void Dispose() => Disposed = true;
    }
    /// <summary>
    /// Has no mark and no interface, for comparison with the marked classes.
    /// </summary>
    public class Plain;
    public class PerScope : IScopeInstance, IDisposable
    {
        public bool Disposed { get; private set; }
        public void Dispose() => Disposed = true;
    }
    /// <summary>
    /// Resolved twice by the test to show that every root gets a fresh scope.
    /// </summary>
    public class Root(PerScope scoped) : ITransientScopeRoot
    {
        public PerScope Scoped { get; } = scoped;
    }
    /// <summary>
    /// The request comes from the factory argument and the IDisposable is its own scope. PerScope
    /// and SingleMarked are resolved inside that scope, so the test can see what disposing the
    /// scope reaches.
    /// </summary>
    public class Popup(DeepL.ViewModels.ContextualPopup.Display.ContextualPopupRequest request, PerScope scoped, SingleMarked single, IDisposable scopeDisposable) : ITransientScopeRoot
    {
        public DeepL.ViewModels.ContextualPopup.Display.ContextualPopupRequest Request { get; } = request;
        public PerScope Scoped { get; } = scoped;
        public SingleMarked Single { get; } = single;
        public IDisposable ScopeDisposable { get; } = scopeDisposable;
    }
}
