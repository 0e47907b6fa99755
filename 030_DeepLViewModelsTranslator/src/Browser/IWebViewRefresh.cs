/*
 * Lets one caller request a web view refresh and others observe those requests.
 */
using System;
using System.Reactive;

namespace DeepL.ViewModels.Translator.Browser
{
	public interface IWebViewRefresh
	{
		void Refresh();

		IObservable<Unit> ObserveRefreshRequest { get; }
	}
}
