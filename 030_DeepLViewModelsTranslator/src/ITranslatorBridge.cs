/*
 * Declares the two-way link to the translator page: an event and streams for translation requests,
 * copy, insert and source and target text changes, plus asynchronous calls that set, clear,
 * translate or load text and move focus. It also tells the page whether saved translations exist
 * and reports that state back.
 */
using System;
using System.Threading.Tasks;
using DeepL.Models.SavedTranslations;
using DeepL.Models.Translator;

namespace DeepL.ViewModels.Translator
{
	public interface ITranslatorBridge : IJavascriptBridge
	{
		event EventHandler<EventArgs> TranslationRequested;

		IObservable<TranslatedText> ObserveCopyRequest { get; }

		IObservable<TranslatedText> ObserveInsertRequest { get; }

		IObservable<string> ObserveSourceTextChanges { get; }

		IObservable<string> ObserveTargetTextChanges { get; }

		Task<string> GetTargetTextAsync();

		Task TranslateAsync(string text, string? sourceAppName = null);

		Task ClearSourceTextAsync();

		Task SetSourceTextAsync(string text);

		Task SetApplyButtonFocusAsync();

		Task SetFocusToSourceTextFieldAsync();

		Task LoadTranslation(SavedTranslation savedTranslation);

		Task HasSavedTranslationsChanged(bool savedTranslationsExist);

		bool HasSavedTranslations();
	}
}
