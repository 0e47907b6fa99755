/*
 * Connects the text translator web page and the app in both directions. Outgoing calls, such as
 * translate, setting text, and button status or focus, go through the base class to functions on
 * window.windowsDesktopInterface. Public methods the page can call on the bound
 * "windowsDesktopClient" object forward to app services or push values onto Rx subjects exposed as
 * observables. Translation requests made before the page reports it is initialized are kept and
 * replayed from BrowserInitialized if they are less than 60 seconds old. Dispose releases the
 * subjects.
 */
using System;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using DeepL.Models;
using DeepL.Models.Account;
using DeepL.Models.App;
using DeepL.Models.Localization;
using DeepL.Models.SavedTranslations;
using DeepL.Models.Statistics.Domain;
using DeepL.Models.Translator;
using DeepL.Utilities;
using DeepL.Utilities.Events;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Http;
using DeepL.Utilities.Json;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Performance;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.Ocr.Display;
using DeepL.ViewModels.SavedTranslations.Display;
using DeepL.ViewModels.Translator.Bridge;
using DeepL.Utilities.DI;

namespace DeepL.ViewModels.Translator
{
    internal class TranslatorBridge : JavascriptBridge, ITranslatorBridge, ITranslatorBridgeReceiver, ITextTranslatorBridge, IContainerInstance
    {
        private const string appInterfaceGetter = "window.windowsDesktopInterface";
        private const string javascriptRepositoryName = "windowsDesktopClient";
        /// <summary>
        /// Runs on every active status change: binds this object through CefSharp, then calls the
        /// page's init and checkLoginStatus; a binding failure is only logged to the browser
        /// console.
        /// </summary>
        private const string initializeInterfaceScript = @"CefSharp.BindObjectAsync('" + javascriptRepositoryName + @"')
                      .then(function(result) {window.windowsDesktopInterface.init(); 
                                console.log('App initialized');window.windowsDesktopInterface.checkLoginStatus(); }, 
                            function(reason) { 
                                console.log('Binding error: ' + reason); });";

        private const string getTargetTextJsFunction = "getTargetText";
        private const string translateJsFunction = "translate";
        private const string setSourceTextJsFunction = "setSourceText";
        private const string setApplyButtonStatusJsFunction = "setApplyButtonStatus";
        private const string setCopyButtonStatusJsFunction = "setCopyButtonStatus";
        private const string setApplyButtonFocusJsFunction = "setApplyButtonFocus";
        private const string setFocusToSourceTextFieldJsFunction = "setFocusToSourceTextField";
        private const string loadTranslationsJsFunction = "loadTranslation";
        private const string hasSavedTranslationsChangedJsFunction = "hasSavedTranslationsChanged";

        /// <summary>
        /// A request made 45 s before initialization is replayed; one made 75 s before is dropped.
        /// </summary>
        private static readonly TimeSpan lastRequestTimeLimit = TimeSpan.FromSeconds(60);

        private readonly IAppInfo appInfo;
        private readonly ILoginFacade loginFacade;
        private readonly IDisplayExternalSites displayExternalSites;
        private readonly ICheckLoginStatus checkLoginStatus;
        private readonly ILogTimestamps logTimestamps;
        private readonly IEventAggregator? events;
        private readonly ISavedTranslationsHandling savedTranslationsHandling;
        private readonly IDisplaySavedTranslations displaySavedTranslations;
        private readonly IDisplayScreenCaptureView displayScreenCaptureView;
        private readonly ILogger logger;
        private readonly ICultures cultures;
        private readonly IPerformanceTransactionManager performanceTransactionManager;
        /// <summary>
        /// This is the project serializer used for saved-translation payloads and analytics events,
        /// not the Newtonsoft type that DeserializeToTranslatedText names in full.
        /// </summary>
        private readonly JsonConvert converter = new(true);

        /// <summary>
        /// These subjects are hot: subscribers only receive values pushed after they subscribe.
        /// </summary>
        private readonly Subject<TranslatedText> copyRequest = new();
        private readonly Subject<TranslatedText> insertRequest = new();
        private readonly Subject<string> targetTextChanges = new();
        private readonly Subject<string> sourceTextChanges = new();
        private readonly CompositeDisposable disposables = new();
        /// <summary>
        /// Holds at most one pending request, so a newer call made before initialization replaces
        /// the older one.
        /// </summary>
        private TranslationRequest? lastTranslationRequest;
        /// <summary>
        /// Set by ClearSourceTextAsync so that the page's next empty source-text notification is
        /// swallowed once.
        /// </summary>
        private bool isClearedTextForTranslation;

        public IObservable<TranslatedText> ObserveCopyRequest => copyRequest.AsObservable();
        public IObservable<TranslatedText> ObserveInsertRequest => insertRequest.AsObservable();
        public IObservable<string> ObserveSourceTextChanges => sourceTextChanges.AsObservable();
        public IObservable<string> ObserveTargetTextChanges => targetTextChanges.AsObservable();
        /// <summary>
        /// Compares local DateTime.Now values against the request's construction time.
        /// </summary>
        private bool HaveCachedRequest => lastTranslationRequest != null &&
                                          (DateTime.Now - lastTranslationRequest.Timestamp) < lastRequestTimeLimit;

        /// <summary>
        /// The empty delegate means raising the event never hits a null handler.
        /// </summary>
        public event EventHandler<EventArgs> TranslationRequested = delegate { };

        public TranslatorBridge(IAppInfo appInfo, ILoginFacade loginFacade, IDisplayExternalSites displayExternalSites,
            ICheckLoginStatus checkLoginStatus, ILogger logger, ILogTimestamps logTimestamps,
            ISavedTranslationsHandling savedTranslationsHandling, IDisplaySavedTranslations displaySavedTranslations,
            IDisplayScreenCaptureView displayScreenCaptureView, IPerformanceTransactionManager performanceTransactionManager,
            ICultures cultures, IEventAggregator? events = null) :
            base(javascriptRepositoryName, initializeInterfaceScript, appInterfaceGetter, performanceTransactionManager, logger)
        {
            this.appInfo = appInfo;
            this.loginFacade = loginFacade;
            this.displayExternalSites = displayExternalSites;
            this.checkLoginStatus = checkLoginStatus;
            this.logTimestamps = logTimestamps;
            this.events = events;
            this.savedTranslationsHandling = savedTranslationsHandling;
            this.displaySavedTranslations = displaySavedTranslations;
            this.displayScreenCaptureView = displayScreenCaptureView;
            this.logger = logger;
            this.cultures = cultures;
            this.performanceTransactionManager = performanceTransactionManager;

            // Registers the subjects so that Dispose disposes all four together.
            copyRequest.DisposeLaterBy(disposables);
            insertRequest.DisposeLaterBy(disposables);
            sourceTextChanges.DisposeLaterBy(disposables);
            targetTextChanges.DisposeLaterBy(disposables);
        }

        public void BrowserInitialized(string jsonReply)
        {
            // The flag is set first so that the replayed translation and the button calls below
            // actually run instead of being cached or skipped.
            IsBrowserInitialized = true;

            if (HaveCachedRequest)
            {
                string sourceText = lastTranslationRequest?.SourceText ?? string.Empty;
                string sourceAppName = lastTranslationRequest?.SourceAppName ?? string.Empty;
                // Cleared before the replay; with the flag now set, TranslateAsync runs the
                // request and does not store it again.
                lastTranslationRequest = null;
                // The replay is not awaited, so initialization continues without waiting for it.
                TranslateAsync(sourceText, sourceAppName).HandleException(null);
            }

            // Also drops a request that HaveCachedRequest rejected as too old.
            lastTranslationRequest = null;
            // Both buttons start disabled; OnTranslationReady enables them once there is non-empty
            // target text.
            SetApplyButtonStatusAsync(false).HandleException(null);
            SetCopyButtonStatusAsync(false).HandleException(null);
            HasSavedTranslationsChanged(HasSavedTranslations());

            logTimestamps.LogTimestamp("JS-Bridge Initialized");
            // Ends the transaction whose "Init Java Script" span was opened in the base class.
            performanceTransactionManager.AppTimeToInteractTransaction.Finish();
        }

        public async Task<string?> GetTargetTextAsync()
        {
            // Null when the page is not initialized or does not return a string.
            return await EvaluateAsync<string>(getTargetTextJsFunction);
        }

        public async Task TranslateAsync(string text, string? sourceAppName = null)
        {
            var translationRequest = new TranslationRequest(text) { SourceAppName = sourceAppName };
            if (IsBrowserInitialized)
            {
                await ExecuteAsync(translateJsFunction, translationRequest);
            }
            else
            {
                // Before initialization the request is stored instead of sent, overwriting any
                // earlier one.
                lastTranslationRequest = translationRequest;
            }
        }

        /// <summary>
        /// Translates the state's text with its languages, as the page's language codes (e.g. EN-US).
        /// </summary>
        public async Task ApplyTranslatorStateAsync(TranslatorState translatorState)
        {
            var translationRequest = new TranslationRequest(translatorState.SourceText)
            {
                SourceLanguage = translatorState.SourceLanguage.Name.ToUpperInvariant(),
                TargetLanguage = translatorState.TargetLanguage.Name.ToUpperInvariant()
            };
            if (IsBrowserInitialized)
            {
                await ExecuteAsync(translateJsFunction, translationRequest);
            }
            else
            {
                lastTranslationRequest = translationRequest;
            }
        }

        public async Task ClearSourceTextAsync()
        {
            /* In this case the OnSourceTextChanged event should only handle the javascript source text
               change as the C# source text (to translate) should stay the same */
            isClearedTextForTranslation = true;
            await SetSourceTextAsync("");
        }

        public async Task SetSourceTextAsync(string text)
        {
            // Unlike translations, text set before initialization is not stored and is lost.
            if (IsBrowserInitialized)
            {
                await ExecuteAsync(setSourceTextJsFunction, text);
            }
        }

        public async Task SetApplyButtonStatusAsync(bool isActive)
        {
            // No guard is needed here because ExecuteAsync already skips the call when the page is
            // not initialized.
            await ExecuteAsync(setApplyButtonStatusJsFunction, isActive);
        }

        public async Task SetApplyButtonFocusAsync()
        {
            await ExecuteAsync(setApplyButtonFocusJsFunction);
        }

        public async Task SetCopyButtonStatusAsync(bool isActive)
        {
            await ExecuteAsync(setCopyButtonStatusJsFunction, isActive);
        }

        public async Task SetFocusToSourceTextFieldAsync()
        {
            await ExecuteAsync(setFocusToSourceTextFieldJsFunction);
        }

        public Task LoadTranslation(SavedTranslation translationToLoad)
        {
            var historyItem = new HistoryItem(
                translationToLoad.SourceLanguage, translationToLoad.TargetLanguage,
                translationToLoad.SourceText, translationToLoad.TargetText,
                !string.IsNullOrWhiteSpace(translationToLoad.Payload) ? converter.Deserialize<ExpandoObject>(translationToLoad.Payload) : null);
            return ExecuteAsync(loadTranslationsJsFunction, historyItem);
        }

        public Task HasSavedTranslationsChanged(bool savedTranslationsExist)
        {
            return ExecuteAsync(hasSavedTranslationsChangedJsFunction, savedTranslationsExist);
        }

        public void ApplyTranslatedText(string targetTextAndLangInfo)
        {
            // Throws if the JSON is invalid or deserializes to null; the exception goes back to
            // the page's call.
            insertRequest.OnNext(DeserializeToTranslatedText(targetTextAndLangInfo));
        }

        public void CopyTranslatedText(string targetTextAndLangInfo)
        {
            copyRequest.OnNext(DeserializeToTranslatedText(targetTextAndLangInfo));
        }

        public void LogoutUser()
        {
            // Runs on the thread pool. Logout happens only for a logged-in user. Login exceptions
            // are logged at their own severity and other errors at Error.
            Task.Run(() =>
            {
                logger.Warning("[TranslatorBridge] Logout triggered by Text Translator");
                if (loginFacade.CurrentUser.IsLoggedIn)
                {
                    loginFacade.LogoutAndShowLogin();
                }
            })
            .HandleException(e => logger.Log(e is LoginExceptionBase loginException ? 
                                                 loginException.LogSeverity : Severity.Error, 
                                             "Error during logout requested by WebView: {e}", e));
        }

        public void OnLoginStatusChecked(bool isLoggedIn, string logoutReasonText)
        {
            checkLoginStatus.CheckLoginStatus(isLoggedIn, logoutReasonText);
        }

        public async void OnTranslationReady(string newTargetText)
        {
            // Because of ConfigureAwait(false), the OnNext below may run on a thread-pool thread,
            // so subscribers cannot assume the UI thread.
            await SetCopyButtonStatusAsync(!string.IsNullOrEmpty(newTargetText)).ConfigureAwait(false);
            await SetApplyButtonStatusAsync(!string.IsNullOrEmpty(newTargetText)).ConfigureAwait(false);
            // Buttons are updated before the new target text is published; an empty text disables
            // both.
            targetTextChanges.OnNext(newTargetText);
        }

        public void OnTranslationRequested()
        {
            TranslationRequested(this, EventArgs.Empty);
        }

        public void OpenProPage(dynamic parameters)
        {
            // Resolved at runtime, so the page's object must have a cta member that converts to
            // string.
            string ctaType = parameters.cta;
            displayExternalSites.ShowProSite(ctaType);
        }

        public string RequestVersionNumber()
        {
            return appInfo.Version.ToString();
        }

        public void OnTranslatorAnalyticsEvent(object @event)
        {
            var serializedEvent = converter.Serialize(@event);
            var externalStatisticEvent = new ExternalStatistic(serializedEvent);
            events?.Publish(externalStatisticEvent);
        }

        public void OpenUrl(string url, string target, bool isRelative, string utmMedium)
        {
            displayExternalSites.ShowExternalSite(url, isRelative, utmMedium, false);
        }

        public void OnSourceTextChanged(string newSourceText)
        {
            //This wants to clear the text for the translator and return without informing ViewModel about the change
            if (string.IsNullOrEmpty(newSourceText) && isClearedTextForTranslation)
            {
                isClearedTextForTranslation = false;
                return;
            }

            sourceTextChanges.OnNext(newSourceText);
        }

        public bool SaveTranslation(dynamic dyn)
        {
            try
            {
                // Returns false for an invalid item, or for any exception (logged as a warning);
                // otherwise returns the result of Save.
                HistoryItem historyItem = HistoryItem.OfDynamic(dyn);
                if (!historyItem.IsValid)
                {
                    return false;
                }

                // An absent payload is stored as an empty string, which LoadTranslation reads back
                // as no payload.
                string serializedPayload = historyItem.Payload != null ? converter.Serialize(historyItem.Payload) : string.Empty;
                // A fresh Guid is created on each call; this method does not check for duplicates.
                var toSave = new SavedTranslation(Guid.NewGuid(), historyItem.SourceLanguage, historyItem.SourceText,
                            historyItem.TargetLanguage, historyItem.TargetText, serializedPayload);
                return savedTranslationsHandling.Save(toSave);
            }
            catch (Exception e)
            {
                logger.Warning("Could not save the translation: {Exception}", e);
                return false;
            }
        }

        public void ShowTranslations()
        {
            displaySavedTranslations.Display(SavedTranslationsDisplayMode.TextTranslation);
        }

        public bool HasSavedTranslations()
        {
            return savedTranslationsHandling.SavedTranslations.Any();
        }

        public void StartScreenCapture()
        {
            displayScreenCaptureView.Show();
        }

        private TranslatedText DeserializeToTranslatedText(string targetTextAndLangInfo)
        {
            var translationResult = Newtonsoft.Json.JsonConvert.DeserializeObject<TextAndLangInfo>(targetTextAndLangInfo) 
                                    ?? throw new Exception("Deserialization failed.");
            // If the target language code cannot be resolved, the text is tagged as English.
            CultureInfo langCode = cultures.TryResolveLanguageCode(translationResult.TargetLanguage, out var resolved)
                ? resolved
                : CultureInfos.English;
            // Missing translated text becomes an empty string rather than null.
            return new TranslatedText(translationResult.TranslatedText ?? "", langCode);
        }

        public void Dispose()
        {
            disposables.Dispose();
        }

        /// <summary>
        /// Pending request; Timestamp records the local construction time that HaveCachedRequest
        /// measures against the 60 s limit.
        /// </summary>
        private class TranslationRequest
        {
            public TranslationRequest(string sourceText)
            {
                SourceText = sourceText;
                Timestamp = DateTime.Now;
            }

            public string? SourceAppName { get; set; }
            public string SourceText { get; }
            public DateTime Timestamp { get; }
            public string? SourceLanguage { get; set; }
            public string? TargetLanguage { get; set; }
        }
    }
}
