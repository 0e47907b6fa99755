/*
 * Tracks the browser's downloads by file name in an observable collection and tells the user how
 * each one ended. A start adds the name; a finish or failure removes it and publishes a
 * notification through the event publisher, using the current localized texts. A finished
 * download's notification carries a command that opens the folder holding the file, while a failed
 * one only reports the failure.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.Notifications;
using DeepL.Utilities.Events;
using MrMeeseeks.ResXToViewModelGenerator;
using DeepL.Utilities.DI;

namespace DeepL.ViewModels.Translator.Browser
{
	internal class WebDownloadViewModel : IWebDownloadViewModel, IContainerInstance
	{
		private readonly IEventPublisher eventPublisher;
		private readonly ICurrentTextsViewModel currentTextsViewModel;

		public ObservableCollection<string> CurrentlyDownloadingFiles { get; } = new ObservableCollection<string>();

		public WebDownloadViewModel
		(
			IEventPublisher eventPublisher,
			ICurrentTextsViewModel currentTextsViewModel
		)
		{
			this.eventPublisher = eventPublisher;
			this.currentTextsViewModel = currentTextsViewModel;
		}

		public void DownloadStarted([NotNull] string filename)
		{
			// Duplicates are kept: starting the same name twice adds two entries, and each finish
			// or failure removes just one of them.
			CurrentlyDownloadingFiles.Add(filename);
		}

		public bool IsDownloading([NotNull]string filename) => CurrentlyDownloadingFiles.Contains(filename);

		public void DownloadFinished([NotNull] string filename)
		{
			CurrentlyDownloadingFiles.Remove(filename);
			eventPublisher.Publish(new Notification(currentTextsViewModel.CurrentTexts.download_finished, currentTextsViewModel.CurrentTexts.download_show,
				new SimpleCommand(() =>
					{
						// The folder comes from the file path when the user runs the command; a
						// bare file name gives an empty folder, so nothing opens.
						var folder = Path.GetDirectoryName(filename);
						if (!String.IsNullOrWhiteSpace(folder))
						{
							// A folder is opened by the shell, which .NET does not use by default.
							System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(folder) { UseShellExecute = true });
						}
					})));
		}

		public void DownloadFailed([NotNull] string filename)
		{
			CurrentlyDownloadingFiles.Remove(filename);
			eventPublisher.Publish(new Notification(currentTextsViewModel.CurrentTexts.download_failed));
		}
	}
}
