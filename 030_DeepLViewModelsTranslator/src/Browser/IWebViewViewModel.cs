/*
 * Extends the browser view model with the page URL, refresh requests, proxy use and proxy string,
 * and a hook for signalling user activity.
 */
using System;
using System.Reactive;
using DeepL.Utilities.Url;
using DeepL.ViewModels.Browser;

namespace DeepL.ViewModels.Translator.Browser
{
	public interface IWebViewViewModel : IBrowserViewModel
	{
		IUrl BrowserUrl { get; }

		IObservable<Unit> ObserveRefreshRequest { get; }

		bool UseProxyInWebView { get; }

		void SignalActivity();
		string BuildProxyServerString();
	}
}
