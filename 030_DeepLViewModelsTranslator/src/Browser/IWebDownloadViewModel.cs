/*
 * Declares download tracking by non-null file name: an observable list of files in progress, plus
 * calls for start, check, finish and failure.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace DeepL.ViewModels.Translator.Browser
{
	public interface IWebDownloadViewModel
	{
		ObservableCollection<string> CurrentlyDownloadingFiles { get; }

		void DownloadStarted([NotNull]string filename);

		bool IsDownloading([NotNull] string filename);

		void DownloadFinished([NotNull]string filename);

		void DownloadFailed([NotNull]string filename);
	}
}
