/*
 * Abstracts CEF startup: one Initialize call, error and ready flags, and UI-thread dispatch.
 */
using System;
using System.Threading.Tasks;

namespace DeepL.Views.Browser.Initialization;

public interface ICefWrapper
{
	bool IsError { get; }
	bool IsInitialized { get; }
	bool Initialize(ICefSettings cefSettings);
	Task StartInUiThreadAsync(Action action);
}
