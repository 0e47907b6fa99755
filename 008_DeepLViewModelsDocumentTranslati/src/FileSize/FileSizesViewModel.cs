/*
 * Keeps a list of file-size rows, one per extension, in step with the user's features. Each time
 * the feature stream emits, the handler runs on the main scheduler. It maps the latest limits
 * dictionary through the injected factory into row view models, sorts them by extension and
 * assigns them as a new list. That assignment raises the change notification. The subscription
 * lives in a composite disposable, which Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using DeepL.Models.Oidc.Api;
using DeepL.Utilities;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using System.Reactive.Linq;
using DeepL.ViewModels.Helper;

namespace DeepL.ViewModels.DocumentTranslation.FileSize;

/// <summary>
/// Defines the file size view model.
/// </summary>
internal sealed class FileSizesViewModel : ViewModelBase, IFileSizesViewModel, IContainerInstance, IDisposable
{
    public IList<IFileSizeViewModel> FileSizes
    {
        get => fileSizes;
        private set => SetAndRaisePropertyChanged(ref fileSizes, value);
    }

    private readonly CompositeDisposable compositeDisposable = new();
    private readonly Func<string, long, IFileSizeViewModel> fileSizeViewModelFactory;

    /// <summary>
    /// Starts empty, so bindings see no rows until the first feature change arrives.
    /// </summary>
    private IList<IFileSizeViewModel> fileSizes = new List<IFileSizeViewModel>();

    public FileSizesViewModel(
        ICurrentUserFeatures currentUserFeatures,
        IHaveMainScheduler haveMainScheduler,
        Func<string, long, IFileSizeViewModel> fileSizeViewModelFactory
    )
    {
        this.fileSizeViewModelFactory = fileSizeViewModelFactory;

        // The emitted value is ignored; the handler reads currentUserFeatures.UserFeatures
        // instead.
        currentUserFeatures.ObserveUserFeatureChanges
            .ObserveOn(haveMainScheduler.MainScheduler)
            .Subscribe(_ =>
            {
                this.UpdateFileSizes(currentUserFeatures.UserFeatures);
            })
            .DisposeLaterBy(compositeDisposable);
    }

    private void UpdateFileSizes(UserFeatures userFeatures)
    {
        // Replacing the whole list, rather than editing it in place, is what lets the setter raise
        // PropertyChanged. Example: limits {".pdf": 10485760, ".docx": 5242880} give rows for
        // .docx then .pdf.
        FileSizes = userFeatures.DocumentTranslation.FileSizeLimitsInBytes
            .Select(pair => fileSizeViewModelFactory(pair.Key, pair.Value))
            .OrderBy(viewModel => viewModel.Extension)
            .ToList();
    }

    public void Dispose()
    {
        compositeDisposable.Dispose();
    }
}
