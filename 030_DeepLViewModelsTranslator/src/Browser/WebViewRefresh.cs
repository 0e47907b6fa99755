/*
 * Turns Refresh calls into a stream of refresh signals: each call pushes one value to current
 * subscribers through a subject, with no replay, and Dispose ends that subject.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DeepL.Utilities.DI;

namespace DeepL.ViewModels.Translator.Browser
{
	internal class WebViewRefresh : IDisposable, IWebViewRefresh, IContainerInstance
	{
		private readonly Subject<Unit> refreshRequest = new Subject<Unit>();
		public IObservable<Unit> ObserveRefreshRequest => refreshRequest.AsObservable();

		public void Refresh()
		{
			refreshRequest.OnNext(Unit.Default);
		}

		public void Dispose()
		{
			refreshRequest.Dispose();
		}
	}
}
