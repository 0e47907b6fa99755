using System;
using System.Reactive;
using DeepL.Utilities.Url;

namespace DeepL.ViewModels.Translator.Browser
{
	public interface IWebViewViewModel
	{
		IUrl BrowserUrl { get; }

		IObservable<Unit> ObserveRefreshRequest { get; }

		/// <summary>
		/// True only when the user's proxy settings can be applied.
		/// </summary>
		bool UseProxyInWebView { get; }

		void SignalActivity();
		string BuildProxyServerString();
	}
}
