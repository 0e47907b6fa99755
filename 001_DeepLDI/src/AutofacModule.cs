/*
 * Builds the application's Autofac container by registering four host-supplied instances and then
 * this module. The module scans every assembly in DIContext.RegisteredAssemblies and registers
 * most concrete types under their interfaces and themselves with Autofac's default per-dependency
 * lifetime. Types listed in an allow table are kept out of that scan and registered again with the
 * lifetime flags given for them. After that come two IABFlagSystem decorators and one service per
 * A/B experimentation chooser. Last come hand-written factory, decorator, composite and
 * activation-hook registrations. Autofac treats the last registration of a service as its default,
 * so this order decides which registration wins when two provide the same service.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using Autofac;
using Autofac.Util;
using DeepL.DI.Factories;
using DeepL.Models.ABExperimentation;
using DeepL.Models.Account;
using DeepL.Models.ActiveWindow;
using DeepL.Models.DocumentTranslation;
using DeepL.Models.Localization;
using DeepL.Models.LogTimestamps;
using DeepL.Models.OptionsHandling;
using DeepL.Models.Routing;
using DeepL.Models.Session;
using DeepL.Models.Statistics;
using DeepL.Models.Translator;
using DeepL.Persistence;
using DeepL.Persistence.ABExperimentation;
using DeepL.Persistence.DeveloperOptions;
using DeepL.Persistence.Documents;
using DeepL.Persistence.Option;
using DeepL.Persistence.Option.Handling;
using DeepL.Persistence.Translations;
using DeepL.Rpc;
using DeepL.Rpc.Account;
using DeepL.Rpc.DocumentTranslation;
using DeepL.Rpc.Statistics;
using DeepL.Rpc.TextTranslation;
using DeepL.Utilities;
using DeepL.Utilities.Environment;
using DeepL.Utilities.Events;
using DeepL.Utilities.InterProcessCommunication;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Performance;
using DeepL.Utilities.Scheduling;
using DeepL.Utilities.Sentry.Performance;
using DeepL.Utilities.Sentry.Performance.NoOp;
using DeepL.ViewModels.Account;
using DeepL.ViewModels.App;
using DeepL.ViewModels.Clipboard;
using DeepL.ViewModels.Close;
using DeepL.ViewModels.DocumentTranslation;
using DeepL.ViewModels.DocumentTranslation.Formality;
using DeepL.ViewModels.DocumentTranslation.Glossary;
using DeepL.ViewModels.DocumentTranslation.Pdf;
using DeepL.ViewModels.DocumentTranslation.Quota;
using DeepL.ViewModels.Dialogs;
using DeepL.ViewModels.HiddenMenu;
using DeepL.ViewModels.Installer;
using DeepL.ViewModels.Localization;
using DeepL.ViewModels.MainWindow;
using DeepL.ViewModels.MainWindow.Display;
using DeepL.ViewModels.Notifications;
using DeepL.ViewModels.Ocr;
using DeepL.ViewModels.OptionsHandling;
using DeepL.ViewModels.Onboarding;
using DeepL.ViewModels.Quicky;
using DeepL.ViewModels.Routing;
using DeepL.ViewModels.SavedTranslations;
using DeepL.ViewModels.SavedTranslations.Display;
using DeepL.ViewModels.Settings;
using DeepL.ViewModels.SleepMode;
using DeepL.ViewModels.Statistics;
using DeepL.ViewModels.Translator;
using DeepL.ViewModels.Translator.Browser;
using DeepL.ViewModels.UserSettings;
using DeepL.Views.Account;
using DeepL.Views.Clipboard;
using DeepL.Views.Dialogs;
using DeepL.Views.HiddenMenu;
using DeepL.Views.Installer;
using DeepL.Views.Localization;
using DeepL.Views.Registry;
using DeepL.Views.Scheduling;
using DeepL.Views.SleepMode;
using DeepL.Views.Statistics;
using DeepL.Views.Translator;
using DeepL.Views.TrayIcon;
using DeepL.Views.Version;
using MrMeeseeks.ResXToViewModelGenerator;
using IProgram = DeepL.Views.IProgram;
using IDisposeOnAppExit = DeepL.Views.IDisposeOnAppExit;

namespace DeepL.DI
{
    /// <summary>
    /// Registration happens only through the static BuildContainer or GetBuilder entry points. The
    /// private constructor means the module instance is always the one GetBuilder adds, so Load
    /// runs exactly once per builder.
    /// </summary>
    internal class AutofacModule : Module
    {
        // The AutofacModule shall be used nowhere else besides this class!
        // For other types of Views and ViewModels use "DIContext"
        // And yes, better don't use this type at all!
        private AutofacModule()
        {
        }

        /// <summary>
        /// Calls GetBuilder and builds the container straight away. Any registration error from the
        /// scan or from the experimentation-chooser loop, such as a chooser with no base type, is
        /// thrown from here.
        /// </summary>
        internal static IContainer BuildContainer(
            IOriginalSettings propertiesSettings,
            IProgram program,
            ILogTimestamps logTimestamps,
            IDisposeOnAppExit disposeOnAppExit)
        {
            // Build is where Autofac runs the module's Load. Everything in RegisterGeneralCases
            // and RegisterSpecialCases therefore executes during this call, not during GetBuilder.
            return GetBuilder(propertiesSettings, program, logTimestamps, disposeOnAppExit).Build();
        }

        /// <summary>
        /// Returns the builder unbuilt so a caller can add or override registrations before Build.
        /// Anything registered after this returns comes later than the module's registrations and
        /// so becomes the default for the services it provides.
        /// </summary>
        internal static ContainerBuilder GetBuilder(
            IOriginalSettings propertiesSettings,
            IProgram program,
            ILogTimestamps logTimestamps,
            IDisposeOnAppExit disposeOnAppExit)
        {
            // The timestamp is logged before any registration work, so the interval up to the next
            // timestamp covers the whole registration and build phase.
            logTimestamps.LogTimestamp("Container: Start registrations");

            var builder = new ContainerBuilder();
            // The settings, program and exit-dispose objects are created by the host, and the
            // container exposes them under every interface and their own type. Because they are
            // registered with RegisterInstance, the container hands out these same objects and
            // creates no new ones.
            builder.RegisterInstance(propertiesSettings).AsImplementedInterfaces().AsSelf().SingleInstance();
            builder.RegisterInstance(program).AsImplementedInterfaces().AsSelf().SingleInstance();
            builder.RegisterInstance(disposeOnAppExit).AsImplementedInterfaces().AsSelf().SingleInstance();
            // Unlike the three above, the timestamp logger is exposed only through its interfaces.
            // The concrete LogTimestamps type is also kept out of the assembly scan, so this
            // instance stays the only registration of those interfaces.
            builder.RegisterInstance(logTimestamps).AsImplementedInterfaces().SingleInstance();
            // Adding the module here places its Load callback after the four instance
            // registrations. Those instances are already available when lambdas such as the
            // IpcPipeConfig factory resolve IProgram.
            builder.RegisterModule(new AutofacModule());
            return builder;
        }

        /// <summary>
        /// General registrations go first and special cases second. For any service both provide,
        /// such as IPerformanceTransactionManager or an interface of the settings object, the
        /// special-case registration is the one resolved by default.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            RegisterGeneralCases(builder);
            RegisterSpecialCases(builder);
        }

        private void RegisterGeneralCases(ContainerBuilder builder)
        {
            // The assembly sequence is materialised once because it is enumerated twice, first by
            // the assembly scan and then by the search for experimentation chooser
            // implementations.
            var assemblies = DIContext.RegisteredAssemblies.ToArray();

            // Maps each listed type to the registration flags applied in the loop below. A type
            // missing from this table but present in a scanned assembly gets only the scan's
            // default per-dependency registration. The indexer-style initializer assigns instead
            // of calling Add, so a type written twice keeps the flags of its later entry and does
            // not throw. The last three entries have no AsSelf flag, so they can be resolved only
            // through their interfaces and not by their concrete type.
            var registrationAllowList = new System.Collections.Generic.Dictionary<Type, AutofacRegistrations>
            {
                [typeof(ABExperimentationOverridesRepository)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(ABExperimentationRepository)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(ABFlagSystem)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(ABFlagSystemOverrideContainer)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(ABManageExperiments)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(ABWebDelegationViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(AccountService)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(ActiveWindowListener)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(DeepL.Views.App)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(AppConfigurationHandling)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(AppIndependentSchedulersOwner)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(AppInfo)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(AppUpdater)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(ClipboardNative)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(CloseDialogViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(Cultures)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(CulturesViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(CurrentCultureInfo)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(DevOutput)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(DevOutputViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(DeveloperOptions)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(DispatcherSchedulerOwner)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(DisplayExternalSites)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(DisplayHiddenMenu)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(DisplayOnboarding)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(ObserveDisplayOnboardingDocTrans)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(DisplayOnboardingQuicky)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(DocTransSettingsViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(DocumentScheduler)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(DocumentTranslate)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(DocumentTranslateViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(DocumentTranslateQuotaViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(EventAggregator)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(FormalitiesViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(GlossariesViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(GrpcPerformanceInterceptor)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(GrpcProxyInitializer)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(GrpcToSerilogLogger)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(HiddenMenuEnvironmentViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(HiddenMenuManageQueryParametersViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(HttpClientBuilderStore)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(InstallerViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(JsonPersistenceSerializer)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(LoggerConfiguration)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(LoginFacade)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(LoginViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(MainWindowStateViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(MainWindowViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(ManageMainWindow)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(Messenger)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(MetadataProvider)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(MigrationEvents)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(MigrationHandling)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(NotificationsViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(ObserveDisplayLoginRequest)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(ObserveDisplaySavedTranslations)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(OcrSettingsViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(PdfDocumentTranslateViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(PdfSettingsViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(PdfTextDetectionViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(PendingFilesViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(PersistedInput)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(QuickyListener)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(QuickySizeManager)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(QuickyViewModelListener)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(Router)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(RegistryManager)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(RunMode)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(SavedDocumentTranslationsHandling)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(SavedTranslationsHandling)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(SavedTranslationsViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(SentryTransactionManager)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(ScreenCaptureListener)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(ScreenSizeObserver)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(SelectedTargetLanguageViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(SentryLoggerConfigFactory)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(SessionManager)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(SessionManager)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(SettingsViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(ShortcutSettingsViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(ShortcutStatusChanger)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(SleepMode)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(SleepModeViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(SquirrelInstaller)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(SsoLogin)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(SsoViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(StatisticHub)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(StatisticSender)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(TextTranslationRequestFactory)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(TextTranslationRequester)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(TextTranslationRules)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(TranslationRequestHandler)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(TranslatorBridge)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(TranslatorShortcutListener)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(DeepL.Views.TrayIcon.TrayIcon)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(TrayIconMenuActivation)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(UrlRootsConfig)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(UserIdRepository)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(UserPreferencesHandling)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(UserProxyHandling)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(WebDownloadViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(DeepL.Views.Translator.WebView)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(WebViewRefresh)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(WebViewViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(ZeroInstallInstaller)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance,
                [typeof(DefaultTrackShortcut)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.ExternallyOwned,
                [typeof(FetchShortcutText)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.ExternallyOwned,
                [typeof(LoginView)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.ExternallyOwned,
                [typeof(DeepL.Models.Quicky.Quicky)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.ExternallyOwned,
                [typeof(SingleKeyTrackShortcut)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.ExternallyOwned,
                [typeof(SsoView)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.ExternallyOwned,
                [typeof(LogApplicationStartAndEnd)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.AsSelf | AutofacRegistrations.SingeInstance | AutofacRegistrations.AutoActivate,
                [typeof(CultureInfoSettingsViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.SingeInstance,
                [typeof(MrMeeseeks.ResXToViewModelGenerator.CurrentTextsViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.SingeInstance,
                [typeof(DeepL.ViewModels.Localization.LocalizationEditViewModel)] = AutofacRegistrations.AsImplementingInterfaces | AutofacRegistrations.SingeInstance,
            };

            // These types are excluded from the scan below, together with every allow-list key, so
            // each gets no automatic per-dependency registration. Without this, an allow-list type
            // would have two registrations, and resolving IEnumerable of its interface would yield
            // a singleton and a fresh instance side by side. MultiStatisticEnricher and
            // TextWriterLoggingDecorator must also stay out because they are registered below as
            // the composite and decorator of the interfaces they implement. If they were scanned,
            // each would also count as a plain implementation of that interface. BrowserStatus and
            // NullLogger are not registered anywhere in this module.
            var filteredTypes = new[]
                {
                    typeof(BrowserStatus),
                    typeof(MultiStatisticEnricher),
                    typeof(TextWriterLoggingDecorator),
                    typeof(NullLogger),
                    typeof(LogTimestamps)
                }
                .Concat(registrationAllowList.Keys)
                .ToHashSet();

            // Register all remaining types of the assemblies
            builder.RegisterAssemblyTypes(assemblies).Where(t => !filteredTypes.Contains(t))
                .AsImplementedInterfaces().AsSelf();

            // Each entry is turned into an explicit registration by reading its flags one by one.
            // For example, the LogApplicationStartAndEnd entry takes the AsImplementingInterfaces,
            // AsSelf, SingeInstance and AutoActivate branches and gives one shared instance that
            // is built during container build.
            foreach (var entry in registrationAllowList)
            {
                var type = entry.Key;
                var lifetime = entry.Value;
                // RegisterType returns a registration builder, and each flag branch below chains
                // onto it. The registration is stored in the builder, so calls made after the last
                // assignment still take effect.
                var registration = builder.RegisterType(type);
                
                // Exposing the type under its implemented interfaces lets consumers depend on an
                // abstraction. Because the scan skipped these types, this is their only
                // registration for those interfaces.
                if (lifetime.HasFlag(AutofacRegistrations.AsImplementingInterfaces))
                {
                    registration = registration.AsImplementedInterfaces();
                }

                // AsSelf is needed when a component is resolved by its concrete type, as
                // RegisterSpecialCases does with UrlRootsConfig, SentryLoggerConfigFactory and the
                // App view.
                if (lifetime.HasFlag(AutofacRegistrations.AsSelf))
                {
                    registration = registration.AsSelf();
                }

                // Registering a type as a single instance means one object serves every interface
                // and the concrete type alike, so state held in, say, EventAggregator is shared by
                // all of its consumers.
                if (lifetime.HasFlag(AutofacRegistrations.SingeInstance))
                {
                    registration = registration.SingleInstance();
                }

                // Entries with ExternallyOwned have no SingeInstance flag. Each resolve therefore
                // creates a new object that the container will not dispose, and the code that
                // resolves it must dispose it.
                if (lifetime.HasFlag(AutofacRegistrations.ExternallyOwned))
                {
                    registration = registration.ExternallyOwned();
                }

                // AutoActivate makes Autofac create the component when the container is built,
                // even if nothing depends on it. Combined with SingeInstance, that eager instance
                // is the same one that later resolves receive.
                if (lifetime.HasFlag(AutofacRegistrations.AutoActivate))
                {
                    registration = registration.AutoActivate();
                }

                if (lifetime.HasFlag(AutofacRegistrations.InstancePerLifetimeScope))
                {
                    registration.InstancePerLifetimeScope();
                }
            }

            // Decorators
            builder.RegisterDecorator<ABFlagSystemOverrideDecorator, IABFlagSystem>();
            // Autofac applies decorators in the order they are registered. Resolving IABFlagSystem
            // therefore gives ABFlagSystemInUseDecorator wrapping ABFlagSystemOverrideDecorator,
            // which in turn wraps the registered ABFlagSystem implementation.
            builder.RegisterDecorator<ABFlagSystemInUseDecorator, IABFlagSystem>();

            // ABExperimentationChooser implementations
            var loadableAssemblyTypes = assemblies.SelectMany(a => a.GetLoadableTypes()).ToList();
            // GetLoadableTypes from Autofac.Util skips types that fail to load instead of
            // throwing, so one broken type does not stop the search. Only concrete types can be
            // constructed, so abstract ones such as a chooser base class are excluded.
            var abExperimentationChooserImplementations = loadableAssemblyTypes
                .Where(t => t.IsAssignableTo<IABExperimentationChooser>() && !t.IsAbstract);

            // The foreach variable is scoped to each iteration, so each lambda below captures its
            // own chooser type rather than the last one in the list.
            foreach (var abExperimentationChooserType in abExperimentationChooserImplementations)
            {
                // The chooser itself is a shared singleton resolved only by its concrete type. It
                // is not exposed as IABExperimentationChooser, so its Create method is the only
                // way its product reaches consumers.
                builder.RegisterType(abExperimentationChooserType).AsSelf().SingleInstance();
                // The chooser's product is registered under the first generic argument of the
                // chooser's base class. For a chooser deriving from a base closed over IFoo,
                // resolving IFoo resolves the chooser and returns what Create gives. This
                // registration has no lifetime call, so Create runs again on every resolve of that
                // service. The service type is computed while registering and the null check on
                // Create runs while resolving. A base type of null therefore fails the container
                // build, while a null product fails only when that service is first requested.
                builder.Register(cc => (cc.Resolve(abExperimentationChooserType) as IABExperimentationChooser)
                                       ?.Create()
                                       ?? throw new NullReferenceException(
                                           "Something unexpected did go wrong with the AB experimentation registrations. " +
                                           "Either the concrete IABExperimentationChooser-implementations were filtered wrong " +
                                           "or one of these implementations returns null as implementation instance"))
                    .As(abExperimentationChooserType.BaseType?.GenericTypeArguments.First()
                        ?? throw new NullReferenceException(
                            "Something unexpected did go wrong with the AB experimentation registrations. " +
                            "Seems that the IABExperimentationChooser-implementation doesn't inherit from the ABExperimentationChooserBase properly."));
            }
        }

        /// <summary>
        /// The Sentry logger configuration comes from a factory, not a constructor. Every resolve
        /// of ISentryLoggerConfig calls Create on the singleton SentryLoggerConfigFactory from the
        /// allow list and gets a new configuration.
        /// </summary>
        private void RegisterLogger(ContainerBuilder builder)
        {
            // The factory is resolved by its concrete type, which works because its allow-list
            // entry includes AsSelf.
            builder.Register(ctx => ctx.Resolve<SentryLoggerConfigFactory>().Create())
                .As<ISentryLoggerConfig>();
        }

        /// <summary>
        /// Holds the registrations that the scan and the flag table cannot express: factory
        /// delegates, activation hooks, composite and decorator wiring, and a fixed implementation
        /// choice. Because these run after RegisterGeneralCases, they become the default wherever
        /// they provide the same service as a scanned or listed type.
        /// </summary>
        private void RegisterSpecialCases(ContainerBuilder builder)
        {
            // Maps the interface to this one implementation. Because this comes after the scan, it
            // is the default even if a scanned type also implements IDotNetVersionSource.
            builder.RegisterType<DotNetVersionSource>().As<IDotNetVersionSource>();

            // Logger has to be registered before Settings so that errors while loading the settings are logged.
            RegisterLogger(builder);

            // The settings object is not constructed by Autofac but produced once by the
            // IGetSettings provider. SingleInstance makes Get run only on first use, and every
            // interface of the returned object then resolves to that same instance.
            builder.Register(cc => cc.Resolve<IGetSettings>().Get())
                .AsImplementedInterfaces()
                .SingleInstance();
            // Uses the same pattern as the settings: the provider picks and creates the installer
            // once, and the result is shared under all of its interfaces.
            builder.Register(cc => cc.Resolve<IGetInstaller>().Get())
                .AsImplementedInterfaces()
                .SingleInstance();
            // The auto-run repository is likewise produced once by its provider and exposed under
            // every interface it implements.
            builder.Register(cc => cc.Resolve<IGetAutoRunRepository>().Get())
                .AsImplementedInterfaces()
                .SingleInstance();
            // OnActivating runs before the instance is handed to any consumer. The singleton
            // repository has therefore already called Load by the time anything reads options from
            // it, and because it is a single instance Load runs only once.
            builder.RegisterType<OptionsRepository>()
                .AsImplementedInterfaces()
                .SingleInstance()
                .OnActivating(e => e.Instance.Load());
            // OnActivated runs after activation completes, so Initialize sees a fully constructed
            // and activated Logger. SingleInstance limits this to one call for the container's
            // lifetime.
            builder.RegisterType<Logger>()
                .AsImplementedInterfaces()
                .SingleInstance()
                .OnActivated(e => e.Instance.Initialize());
            // The pipe configuration is built from the application instance id of the IProgram
            // instance registered in GetBuilder. It has no lifetime call, so each resolve creates
            // a new configuration from the same id.
            builder.Register(ctx =>
                    new IpcPipeConfig(ctx.Resolve<IProgram>().ApplicationInstanceId))
                .AsSelf();
            // Both the factory and UrlRootsConfig are resolved in this lambda, and UrlRootsConfig
            // is a singleton from the allow list. This registration is per-dependency, so Create
            // runs on each resolve and each selector is built from the same shared config.
            builder.Register(ctx =>
                {
                    var urlRootsSelectorFactory = ctx.Resolve<IUrlRootsSelectorFactory>();
                    var urlRootsConfig = ctx.Resolve<UrlRootsConfig>();
                    return urlRootsSelectorFactory.Create(urlRootsConfig);
                })
                .AsSelf()
                .AsImplementedInterfaces();
            // The handler needs the dispatcher of the singleton App view, so it is created by
            // hand. Each resolve builds a new handler, but all of them share that one dispatcher.
            builder.Register(ctx =>
                    new BrowserProcessHandler(ctx.Resolve<DeepL.Views.App>().Dispatcher))
                .AsImplementedInterfaces()
                .AsSelf();
            // Resolving a single IStatisticEnricher returns MultiStatisticEnricher wrapping every
            // other registered enricher. Resolving the full collection still yields the individual
            // enrichers, which is why the composite is kept out of the scan.
            builder.RegisterComposite<MultiStatisticEnricher, IStatisticEnricher>();
            // Each lifetime scope gets its own CompositeDisposable. Autofac disposes it when that
            // scope ends, and with it everything added to it, while resolves within one scope
            // share the same instance.
            builder.Register(_ => new CompositeDisposable()).AsSelf().InstancePerLifetimeScope();
            // Every ITextWriter resolved from the container comes back wrapped in
            // TextWriterLoggingDecorator. This works only because the decorator itself is not also
            // registered as an ITextWriter implementation by the scan.
            builder.RegisterDecorator<TextWriterLoggingDecorator, ITextWriter>();
            // This registration comes after the scan, so as the last one it is the default
            // registration for the main window type and its interfaces. SingleInstance keeps one
            // window for the whole application.
            builder.RegisterType<DeepL.Views.MainWindow.MainWindow>().AsImplementedInterfaces().AsSelf()
                .SingleInstance();
            // The document type mapper comes from a static factory and has no lifetime call, so
            // CreateMapper runs on every resolve.
            builder.Register(_ => DocumentTypeMapperFactory.CreateMapper()).AsImplementedInterfaces();
            // Being registered last, the no-op manager becomes the default
            // IPerformanceTransactionManager even if a scanned or allow-listed type also exposes
            // that interface.
            builder.RegisterType<NoOpPerformanceTransactionManager>()
                .As<IPerformanceTransactionManager>();
        }
    }
}
