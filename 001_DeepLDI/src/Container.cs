/*
 * Builds the lazily evaluated sequences that this dependency container hands out when a consumer
 * asks for every registered implementation of a service interface. Each CreateMultiIEnumerable
 * method is an iterator. No element is created or fetched until enumeration reaches its yield, and
 * enumerating the same sequence again runs the body again. Some elements come straight from
 * GetContainerInstance accessors elsewhere in the partial class. Others are constructed here, with
 * those accessors' results as constructor arguments. The ConcurrentStack and List parameters are
 * only forwarded to the nested Sentry enricher and tag-provider sequences and are not otherwise
 * read.
 */
using DeepL.Models.ABExperimentation;
using DeepL.Models.Blacklist;
using DeepL.Models.Configuration;
using DeepL.Models.InstanceId;
using DeepL.Models.NativeMessaging;
using DeepL.Models.NativeMessaging.Processors;
using DeepL.Models.Proxy;
using DeepL.Models.Routing;
using DeepL.Persistence.Option.Handling;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Performance;
using DeepL.Utilities.Sentry.Logging;
using DeepL.ViewModels.App;
using DeepL.ViewModels.ContextualPopup;
using DeepL.ViewModels.FeaturesModal;
using DeepL.ViewModels.Translator.NativeMessaging;
using DeepL.Views.Installer;
using DeepL.Views.Localization;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace DeepL.DI
{
    internal sealed partial class Container
    {
        /// <summary>
        /// Yields two native message processors, handshake first and translate second. The single
        /// logger fetched at the top is shared by the handshake's connection sender and the
        /// translate processor.
        /// </summary>
        private IEnumerable<INativeMessageProcessor> CreateMultiIEnumerable_92_2(ConcurrentStack<object> concurrentStack_92_0, System.Collections.Generic.List<object> list_92_1)
        {
            var functionCallResult_34_42 = GetContainerInstanceLogger_34_0();
            var functionCallResult_114_8 = GetContainerInstanceDateTimeOffsetSource_114_0();
            var functionCallResult_45_8 = GetContainerInstanceAppInfo_45_0();
            // A new NativeMessagingConnectionSender is built on every enumeration, but it wraps
            // the same _initializedNativeMessagingCommunication field each time.
            yield return new HandshakeNativeMessageProcessor(new NativeMessagingConnectionSender(
                _initializedNativeMessagingCommunication_1_19,
                functionCallResult_34_42,
                functionCallResult_114_8,
                functionCallResult_45_8
            ));
            // Because this is an iterator, the text translator view model is only requested once
            // the caller moves past the handshake processor, and never if enumeration stops after
            // the first element.
            var functionCallResult_102_8 = GetContainerInstanceTextTranslatorViewModel_60_0();
            yield return new TranslateNativeMessageProcessor(functionCallResult_34_42, functionCallResult_102_8);
        }
        /// <summary>
        /// Yields exactly one culture handler, freshly constructed on each enumeration.
        /// </summary>
        private IEnumerable<IUiCultureInfoHandler> CreateMultiIEnumerable_167_2(ConcurrentStack<object> concurrentStack_167_0, System.Collections.Generic.List<object> list_167_1)
        {
            yield return new ArabicUiCultureInfoHandler();
        }
        /// <summary>
        /// Yields a single newly constructed process blacklist per enumeration.
        /// </summary>
        private IEnumerable<IProcessBlacklist> CreateMultiIEnumerable_176_2(ConcurrentStack<object> concurrentStack_176_0, System.Collections.Generic.List<object> list_176_1)
        {
            yield return new ProcessBlacklist();
        }
        /// <summary>
        /// Yields whatever the contextual-popup accessor returns as the sequence's only element.
        /// </summary>
        private IEnumerable<IContextualPopup> CreateMultiIEnumerable_179_2(ConcurrentStack<object> concurrentStack_179_0, System.Collections.Generic.List<object> list_179_1)
        {
            var functionCallResult_213_8 = GetContainerInstanceMiniDeepLContextualPopup_243_0();
            yield return functionCallResult_213_8;
        }
        private IEnumerable<IAbExperimentationChooser> CreateMultiIEnumerable_193_2(ConcurrentStack<object> concurrentStack_193_0, System.Collections.Generic.List<object> list_193_1)
        {
            // Yields whatever the experimentation-chooser accessor returns, as the only chooser in
            // the sequence.
            yield return GetContainerInstanceDna14356Chooser_251_0();
        }
        /// <summary>
        /// Yields two activity exporters in a fixed order, the log exporter before the telemetry
        /// view model.
        /// </summary>
        private IEnumerable<IActivityExporter> CreateMultiIEnumerable_207_2(ConcurrentStack<object> concurrentStack_207_0, System.Collections.Generic.List<object> list_207_1)
        {
            yield return GetContainerInstanceLogActivityExporter_268_0();
            yield return GetContainerInstanceTelemetryDataViewModel_269_0();
        }
        /// <summary>
        /// Assembles one Sentry Serilog enricher from a logger config, two nested enricher
        /// sequences, and release-version, proxy and traces-sampler providers. The providers are
        /// each wrapped around an accessor result.
        /// </summary>
        private IEnumerable<ISerilogConfigurationEnricher> CreateMultiIEnumerable_267_2(ConcurrentStack<object> concurrentStack_267_0, System.Collections.Generic.List<object> list_267_1)
        {
            var functionCallResult_414_8 = GetContainerInstanceSentryLoggerConfigFactory_414_0();
            // The config instance comes from passing the config factory through
            // DIE_Factory_ISentryLoggerConfig rather than from an accessor.
            var functionCallResult_420_8 = DIE_Factory_ISentryLoggerConfig(functionCallResult_414_8);
            // These calls only create iterator objects and do not run the nested bodies. Their
            // accessors fire when the enricher enumerates them, and the same stack and list are
            // forwarded.
            var functionCallResult_428_8 = CreateMultiIEnumerable_415_2(concurrentStack_267_0, list_267_1);
            var functionCallResult_432_8 = CreateMultiIEnumerable_416_2(concurrentStack_267_0, list_267_1);
            var functionCallResult_437_8 = GetContainerInstanceAppInfo_45_0();
            var functionCallResult_442_8 = new SentryReleaseVersionProvider(functionCallResult_437_8);
            var functionCallResult_448_8 = GetContainerInstanceInstanceProxyHandling_192_0();
            var functionCallResult_453_8 = new SentryProxyProvider(functionCallResult_448_8);
            var functionCallResult_459_8 = GetContainerInstanceRunMode_162_0();
            var functionCallResult_464_8 = new SentryTracesSampler(functionCallResult_459_8);
            yield return new SentrySerilogConfigurationEnricher(
                functionCallResult_420_8,
                functionCallResult_428_8,
                functionCallResult_432_8,
                functionCallResult_442_8,
                functionCallResult_453_8,
                functionCallResult_464_8
            );
        }
        /// <summary>
        /// Yields five configuration storages in a fixed sequence: local proxy, user registry,
        /// environment, command line, then machine registry. Consumers receive them in exactly this
        /// order.
        /// </summary>
        private IEnumerable<IAppConfigurationStorage> CreateMultiIEnumerable_303_2(ConcurrentStack<object> concurrentStack_303_0, System.Collections.Generic.List<object> list_303_1)
        {
            yield return GetContainerInstanceLocalAppProxyConfigurationStorage_360_0();
            yield return GetContainerInstanceUserRegistryAppConfigurationStorage_361_0();
            yield return GetContainerInstanceEnvironmentAppConfigurationStorage_362_0();
            yield return GetContainerInstanceCliAppConfigurationStorage_363_0();
            yield return GetContainerInstanceMachineRegistryAppConfigurationStorage_364_0();
        }
        /// <summary>
        /// Yields nine features-modal page view models in a fixed order, all obtained from
        /// container accessors.
        /// </summary>
        private IEnumerable<IFeaturesModalPageViewModel> CreateMultiIEnumerable_389_2(ConcurrentStack<object> concurrentStack_389_0, System.Collections.Generic.List<object> list_389_1)
        {
            yield return GetContainerInstanceGlossaryPageViewModel_425_0();
            yield return GetContainerInstanceDocumentTranslationPageViewModel_426_0();
            yield return GetContainerInstanceFormalityPageViewModel_427_0();
            yield return GetContainerInstanceInsertPageViewModel_428_0();
            yield return GetContainerInstanceDictionaryAndAlternativesPageViewModel_429_0();
            yield return GetContainerInstanceEmptyPageViewModel_430_0();
            yield return GetContainerInstanceShortcutPageViewModel_431_0();
            yield return GetContainerInstanceWritePageViewModel_432_0();
            yield return GetContainerInstanceScreenCapturePageViewModel_433_0();
        }
        /// <summary>
        /// Yields one event enricher that wraps the instance-id repository accessor result.
        /// </summary>
        private IEnumerable<ISentryEventEnricher> CreateMultiIEnumerable_415_2(ConcurrentStack<object> concurrentStack_415_0, System.Collections.Generic.List<object> list_415_1)
        {
            var functionCallResult_120_14 = GetContainerInstanceInstanceIdRepository_120_0();
            yield return new InstanceIdSentryEventEnricher(functionCallResult_120_14);
        }
        /// <summary>
        /// Mixes accessor-provided and newly constructed tag providers. The experiments accessor is
        /// only invoked when enumeration reaches the third element.
        /// </summary>
        private IEnumerable<ISentryEventTagProvider> CreateMultiIEnumerable_416_2(ConcurrentStack<object> concurrentStack_416_0, System.Collections.Generic.List<object> list_416_1)
        {
            yield return GetContainerInstanceTraceDataSentryEventEnricher_466_0();
            yield return new OsBitsSentryEventTagEnricher();
            var functionCallResult_163_10 = GetContainerInstanceAbManageExperiments_163_0();
            yield return new AbExperimentsSentryEventTagProvider(functionCallResult_163_10);
            yield return new InstallerSentryTagProvider();
        }
        /// <summary>
        /// Yields three browser-extension blacklists, Chrome, Firefox and Edge, each from its own
        /// accessor.
        /// </summary>
        private IEnumerable<IAssistantBlacklist> CreateMultiIEnumerable_461_2(ConcurrentStack<object> concurrentStack_461_0, System.Collections.Generic.List<object> list_461_1)
        {
            yield return GetContainerInstanceChromeExtensionBlacklist_517_0();
            yield return GetContainerInstanceFirefoxExtensionBlacklist_518_0();
            yield return GetContainerInstanceEdgeExtensionBlacklist_519_0();
        }
        /// <summary>
        /// Yields seven URL configurations from separate accessors in this order, starting with
        /// voice and ending with the general route configuration.
        /// </summary>
        private IEnumerable<IUrlConfiguration> CreateMultiIEnumerable_502_2(ConcurrentStack<object> concurrentStack_502_0, System.Collections.Generic.List<object> list_502_1)
        {
            yield return GetContainerInstanceVoiceRouteConfiguration_544_0();
            yield return GetContainerInstanceWriteRouteConfiguration_145_0();
            yield return GetContainerInstanceBaseRouteConfiguration_237_0();
            yield return GetContainerInstanceTextTranslatorRouteConfiguration_138_0();
            yield return GetContainerInstanceDocTransRouteConfiguration_545_0();
            yield return GetContainerInstanceOidcRouteConfiguration_198_0();
            yield return GetContainerInstanceRouteConfiguration_206_0();
        }
    }
}
