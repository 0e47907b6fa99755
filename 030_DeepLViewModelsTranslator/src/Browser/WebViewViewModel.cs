/*
 * Backs the web view that hosts the translator page. The constructor builds the page URL from the
 * translator route, a browser query and any developer query pairs, then wires the JavaScript
 * bridge: a translation request asks for a file to translate, an emptied source text drops the
 * remembered translation request, and copy and insert requests write the translated text on the
 * main scheduler. The last handled translation request goes along with each copy or paste. Refresh
 * requests, proxy settings and activity signals are passed through to their services, and Dispose
 * ends the subscriptions held in the composite disposable.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using DeepL.Models.OptionsHandling;
using DeepL.Models.Routing;
using DeepL.Models.Session;
using DeepL.Models.Statistics.Domain;
using DeepL.Models.Translator;
using DeepL.Utilities.Events;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using DeepL.Utilities.Url;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.MainWindow.Display;
using DeepL.ViewModels.Messages;
using MrMeeseeks.ResXToViewModelGenerator;
using DeepL.Utilities.DI;

namespace DeepL.ViewModels.Translator.Browser
{
	internal class WebViewViewModel : ViewModelBase, IWebViewViewModel, IDisposable, IContainerInstance
	{
		private readonly IMinimizeMainWindow minimizeMainWindow;
		private readonly IMessageBoxButtonInfoFactory messageBoxButtonInfoFactory;
		private readonly ICurrentTextsViewModel currentTextsViewModel;

		public IUrl BrowserUrl { get; }

		public string Url => BrowserUrl.FullPathWithQuery;

		public ICurrentTextsViewModel CurrentTextsViewModel => currentTextsViewModel;

		private string loadErrorMessage = string.Empty;

		public string LoadErrorMessage
		{
			get => loadErrorMessage;
			set => SetAndRaisePropertyChanged(ref loadErrorMessage, value);
		}

		/// <summary>
		/// Collects the three bridge subscriptions made in the constructor so that Dispose ends
		/// them together.
		/// </summary>
		private readonly CompositeDisposable disposables = new CompositeDisposable();

		private readonly IEventPublisher eventPublisher;
		private readonly IHaveMainScheduler haveMainScheduler;
		private readonly ITextWriter textWriter;
		private readonly IWebViewRefresh webViewRefresh;
		private readonly IUserProxyHandling userProxyHandling;
		private readonly ISessionManager sessionManager;
		private readonly IDisplayMessageBox displayMessageBox;

		/// <summary>
		/// Set by each handled translation request and cleared when the source text becomes empty;
		/// it travels with every copy and paste, and null means none is known.
		/// </summary>
		private ITranslationRequest? lastTranslationRequest;


		public WebViewViewModel
		(
			IEventPublisher eventPublisher,
			ITranslatorBridge javascriptBridge,
			IHaveMainScheduler haveMainScheduler,
			ITextWriter textWriter,
			ITranslationRequestHandler translationRequestHandler,
			IMinimizeMainWindow minimizeMainWindow,
			IRouter router,
			IMessageBoxButtonInfoFactory messageBoxButtonInfoFactory,
			ICurrentTextsViewModel currentTextsViewModel,
			Func<BrowserUrlQuery> browserUrlQueryFactory,
			IReadDeveloperOptions readDeveloperOptions,
			IWebViewRefresh webViewRefresh,
			IUserProxyHandling userProxyHandling,
			ISessionManager sessionManager,
			IDisplayMessageBox displayMessageBox
		)
		{
			this.eventPublisher = eventPublisher;
			this.haveMainScheduler = haveMainScheduler;
			this.textWriter = textWriter;
			this.minimizeMainWindow = minimizeMainWindow;
			this.messageBoxButtonInfoFactory = messageBoxButtonInfoFactory;
			this.currentTextsViewModel = currentTextsViewModel;
			this.webViewRefresh = webViewRefresh;

			// The browser query goes on first and the developer pairs after it; an empty developer
			// list adds no second query.
			var url = router.Routes.TranslatorUrl.AppendQuery(browserUrlQueryFactory());
			var queryParameters = readDeveloperOptions.TranslatorUrlQueryParameters;

			if (queryParameters.Any())
			{
				url = url.AppendQuery(new MultipleCustomUrlQuery(queryParameters));
			}

			BrowserUrl = url;
			this.userProxyHandling = userProxyHandling;
			this.sessionManager = sessionManager;
			this.displayMessageBox = displayMessageBox;

			javascriptBridge.TranslationRequested += (oject, _) => eventPublisher.Publish(new ChooseFileToTranslate());
			// Only an empty source text acts here: it drops the remembered request, while any
			// other change keeps it.
			javascriptBridge.ObserveSourceTextChanges.Subscribe(change =>
			{
				if (String.IsNullOrEmpty(change))
				{
					lastTranslationRequest = null;
				}
			}).DisposeLaterBy(disposables);

			translationRequestHandler.TranslationHandled += TranslationHandled;

			javascriptBridge.ObserveCopyRequest.Subscribe(CopyToClipboard)
				.DisposeLaterBy(disposables);
			javascriptBridge.ObserveInsertRequest.Subscribe(Paste)
				.DisposeLaterBy(disposables);
		}

		public IObservable<Unit> ObserveRefreshRequest => webViewRefresh.ObserveRefreshRequest;

		/// <summary>
		/// Checked again on every read, so a change to the proxy settings shows at the next read.
		/// </summary>
		public bool UseProxyInWebView => userProxyHandling.AreSettingsApplyable();

		private void CopyToClipboard(TranslatedText translatedText)
		{
			// The write is queued on the main scheduler and reads the remembered request only when
			// it runs, while the copy statistic is published at once on the calling thread.
			haveMainScheduler.MainScheduler.Schedule(() => textWriter.WriteToClipboard(translatedText, lastTranslationRequest));
			eventPublisher.Publish(new CopyStatistic(ViewOpenedKind.Browser));
		}

		private void TranslationHandled(object? sender, TranslationRequestHandledEventArgs e)
		{
			lastTranslationRequest = e.TranslationRequest;
		}

		private void Paste(TranslatedText translatedText)
		{
			// Also queued on the main scheduler; a failed paste leaves the window open and shows
			// an OK-with-cancel message box instead of the insert statistic.
			haveMainScheduler.MainScheduler.Schedule(() =>
			{
				bool pasteSucceeded = textWriter.Paste(translatedText, lastTranslationRequest);
				if (pasteSucceeded)
				{
					eventPublisher.Publish(new InsertStatistic(ViewOpenedKind.Browser));
					minimizeMainWindow.Minimize();
				}
				else
				{
					displayMessageBox.ShowDialog(
						currentTextsViewModel.CurrentTexts.insert_not_possible_title,
						currentTextsViewModel.CurrentTexts.insert_not_possible_description,
						messageBoxButtonInfoFactory.CreateOkWithCancel()
					);
				}
			});
		}

		public void Dispose()
		{
			disposables.Dispose();
		}

		public string BuildProxyServerString()
		{
			return userProxyHandling.BuildProxyServerString(true);
		}

		public void SignalActivity() => sessionManager.Signal();
	}
}
