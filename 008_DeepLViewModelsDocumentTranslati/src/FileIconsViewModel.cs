/*
 * Drives two visibility flags for file-type icons in the document translation view. IsIconsVisible
 * is true only while the pending-files list is empty. IsExcelIconVisible is true when the user's
 * document translation features define a size limit for the .xlsx extension. Both flags are fed by
 * constructor subscriptions that run on the main scheduler, and Dispose tears them down together.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using DeepL.Models.Oidc.Api;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Helper;

namespace DeepL.ViewModels.DocumentTranslation;

internal sealed class FileIconsViewModel : ViewModelBase, IFileIconsViewModel, IContainerInstance
{
	private readonly CompositeDisposable compositeDisposable = new();

	private bool isIconsVisible;

	public bool IsIconsVisible
	{
		get => isIconsVisible;
		private set => SetAndRaisePropertyChanged(ref isIconsVisible, value);
	}

	private bool isExcelIconVisible;

	public bool IsExcelIconVisible
	{
		get => isExcelIconVisible;
		private set => SetAndRaisePropertyChanged(ref isExcelIconVisible, value);
	}

	public FileIconsViewModel(
		IPendingFilesViewModel pendingFilesViewModel,
		ICurrentUserFeatures currentUserFeatures,
		IHaveMainScheduler haveMainScheduler)
	{
		pendingFilesViewModel
			.ObserveProperty(nameof(pendingFilesViewModel.HasPendingFiles))
			.StartWith(nameof(pendingFilesViewModel.HasPendingFiles))
			.ObserveOn(haveMainScheduler.MainScheduler)
			.Subscribe(_ => IsIconsVisible = !pendingFilesViewModel.HasPendingFiles)
			.DisposeLaterBy(compositeDisposable);

		currentUserFeatures.ObserveUserFeatureChanges
			.StartWith(currentUserFeatures.UserFeatures)
			.ObserveOn(haveMainScheduler.MainScheduler)
			.Subscribe(userFeatures => IsExcelIconVisible = userFeatures.DocumentTranslation.FileSizeLimitsInBytes.ContainsKey(".xlsx"))
			.DisposeLaterBy(compositeDisposable);
	}

	public void Dispose() => compositeDisposable.Dispose();
}
