/*
 * Keeps the list of files queued for document translation and exposes it read-only, along with
 * commands to choose and remove files. Files arrive through DocumentTranslateFile events and pass
 * an empty-path filter and a quota check. Each one is then added only if it exists and is not
 * already listed. The list is cleared when the user stops using an account, and every collection
 * change re-raises HasPendingFiles so bindings update. Choosing files opens a multi-select dialog
 * filtered by the keys of the plan's allowed file sizes, and it publishes a TranslateFile event
 * instead of adding paths directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using DeepL.Models.DocumentTranslation.Plans;
using DeepL.Models.Oidc.Api;
using DeepL.Utilities;
using DeepL.Utilities.DI;
using DeepL.Utilities.Events;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.FileSystem;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.DocumentTranslation.Display.Quota;
using DeepL.ViewModels.DocumentTranslation.Quota;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.Messages;

namespace DeepL.ViewModels.DocumentTranslation;

internal sealed class PendingFilesViewModel : ViewModelBase, IPendingFilesViewModel, IContainerInstance
{
	private readonly ObservableCollection<PendingFileViewModel> pendingFileViewModels = new();
	private readonly CompositeDisposable compositeDisposable = new();
	private readonly ICurrentDocumentTranslationPlan currentDocumentTranslationPlan;
	private readonly IEventAggregator events;
	private readonly IDisplayChooseFileDialog displayChooseFileDialog;
	private readonly IDocumentTranslateQuotaViewModel quotaViewModel;
	private readonly IDisplayDocumentQuotaReachedView displayDocumentQuotaReachedView;
	private readonly IFileSystem fileSystem;

	/// <inheritdoc />
	public ReadOnlyObservableCollection<PendingFileViewModel> PendingFiles { get; }

	/// <inheritdoc />
	public bool HasPendingFiles => PendingFiles.Any();

	/// <inheritdoc />
	public ICommand RemovePendingFileCommand { get; }
	/// <inheritdoc />
	public ICommand ChooseFileCommand { get; }

	public PendingFilesViewModel(
		ICurrentUser currentUser,
		ICurrentDocumentTranslationPlan currentDocumentTranslationPlan,
		IEventAggregator events,
		IDisplayChooseFileDialog displayChooseFileDialog,
		IHaveMainScheduler haveMainScheduler,
		IDocumentTranslateQuotaViewModel quotaViewModel,
		IDisplayDocumentQuotaReachedView displayDocumentQuotaReachedView,
		IFileSystem fileSystem,
		DocumentFileHandling documentFileHandling)
	{
		this.currentDocumentTranslationPlan = currentDocumentTranslationPlan;
		this.events = events;
		this.displayChooseFileDialog = displayChooseFileDialog;
		this.quotaViewModel = quotaViewModel;
		this.displayDocumentQuotaReachedView = displayDocumentQuotaReachedView;
		this.fileSystem = fileSystem;
		// Callers get a read-only wrapper. All changes go through pendingFileViewModels, so the
		// CollectionChanged subscription below sees every one of them.
		PendingFiles = new ReadOnlyObservableCollection<PendingFileViewModel>(pendingFileViewModels);
		RemovePendingFileCommand = new SimpleCommand<PendingFileViewModel>(RemovePendingFile);
		ChooseFileCommand = new SimpleCommand(OnChooseFile);

		currentUser.ObserveUserChanges
			.Where(change => !change.UsingAnAccount)
			.ObserveOn(haveMainScheduler.MainScheduler)
			.Subscribe(_ => RemoveAllPendingFiles())
			.DisposeLaterBy(compositeDisposable);

		// HasPendingFiles is computed, so it needs an explicit notification on every add, remove
		// or clear.
		Observable.FromEventPattern<NotifyCollectionChangedEventArgs>(pendingFileViewModels, "CollectionChanged")
			.Subscribe(_ => RaisePropertyChanged(nameof(HasPendingFiles)))
			.DisposeLaterBy(compositeDisposable);

		events.Observe<ChooseFileToTranslate>()
			.ObserveOn(haveMainScheduler.MainScheduler)
			.Subscribe(_ => OnChooseFile())
			.DisposeLaterBy(compositeDisposable);

		events.Observe<DocumentTranslateFile>()
			.Subscribe(docTransFile => OnAddNewPendingFiles(docTransFile.Filepaths))
			.DisposeLaterBy(compositeDisposable);
	}

	public void AddPendingFile(string filename)
	{
		if (fileSystem.IsFileExists(filename))
		{
			var newPendingFile = new PendingFileViewModel(filename);
			// Contains uses PendingFileViewModel.Equals, which compares full paths, so the same
			// path is never queued twice.
			if (!PendingFiles.Contains(newPendingFile))
			{
				pendingFileViewModels.Add(newPendingFile);
			}
		}
	}
		
	private void OnChooseFile()
	{
		var filepaths = displayChooseFileDialog.ShowWithMultiSelection(currentDocumentTranslationPlan.CurrentDocumentTranslationPlan.AllowedFileSizes.Keys);
		if (filepaths.Any())
		{
			events.Publish(new TranslateFile(filepaths));
		}
	}
		
	/// <inheritdoc />
	public void RemovePendingFile(PendingFileViewModel pendingFileViewModel) => pendingFileViewModels.Remove(pendingFileViewModel);

	private void RemoveAllPendingFiles() => pendingFileViewModels.Clear();

	private void OnAddNewPendingFiles(params string[] filepaths)
	{
		var validFilepaths = filepaths
			.Where(filepath => !string.IsNullOrEmpty(filepath))
			.ToList();

		if (!validFilepaths.Any())
		{
			return;
		}

		// When the limit is below one document, HasDocumentQuota is false and the paths are added
		// without any quota check.
		if (quotaViewModel.HasDocumentQuota)
		{
			// Quota already taken by queued files is subtracted first. Example: 5 remaining and 3
			// pending gives 2 left; with 3 new paths, 2 is less than 3, so the dialog shows 2 and
			// none of the paths are added.
			var numberOfTranslationsLeft = quotaViewModel.RemainingDocumentQuota - PendingFiles.Count;

			// The count includes every non-empty path and is taken before the existence and
			// duplicate checks in AddPendingFile.
			if (numberOfTranslationsLeft < validFilepaths.Count)
			{
				displayDocumentQuotaReachedView.Show(numberOfTranslationsLeft);
				return;
			}
		}

		foreach (var filepath in validFilepaths)
		{
			AddPendingFile(filepath);
		}
	}

	public void Dispose() => compositeDisposable.Dispose();
}
