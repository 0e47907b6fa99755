/*
 * Disposable container adapter with factory methods for App and IAppRemovalContext objects.
 */
using System;
using DeepL.Views;

namespace DeepL.DI
{
	public interface IContainerAdapter : IDisposable, IDisposeOnAppExit
	{
		App CreateApp();
		IAppRemovalContext CreateAppRemovalContext();
	}
}
