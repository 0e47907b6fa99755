/*
 * Declares what a browser host offers: a status with change event, running scripts with or without
 * result, and binding named objects.
 */
using System;
using System.Threading.Tasks;

namespace DeepL.ViewModels.Translator
{
	public interface IBrowserOwner
	{
		BrowserStatus BrowserStatus { get; }

		event EventHandler<BrowserStatusChangedEventArgs> BrowserStatusChanged;

		Task<JavascriptResponse> EvaluateJavaScriptAsync(string script);
		Task ExecuteJavaScriptAsync(string script);

		void RegisterJavaScriptRepository(string name, object objectToBind, bool isAsync = true);
	}
}
