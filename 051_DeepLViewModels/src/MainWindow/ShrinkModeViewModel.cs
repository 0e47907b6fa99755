using System.Reactive.Disposables;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.ViewModels.Helper;

namespace DeepL.ViewModels.MainWindow;

/// <summary>
/// The document page stacks its controls once the main window is at its minimum width, where it
/// cannot shrink them any less; follows the window's width.
/// </summary>
internal sealed class ShrinkModeViewModel : ViewModelBase, IShrinkModeViewModel, IContainerInstance, IDisposable
{
    private readonly IMainWindowStateViewModel mainWindowStateViewModel;
    private readonly CompositeDisposable compositeDisposable = new();

    public ShrinkModeViewModel(IMainWindowStateViewModel mainWindowStateViewModel)
    {
        this.mainWindowStateViewModel = mainWindowStateViewModel;
        mainWindowStateViewModel.ObserveProperty(nameof(IMainWindowStateViewModel.Width))
            .Subscribe(_ => RaisePropertyChanged(nameof(IsShrinkLessMode)))
            .DisposeLaterBy(compositeDisposable);
    }

    public bool IsShrinkLessMode => mainWindowStateViewModel.Width <= mainWindowStateViewModel.MinWindowWidth;

    public void Dispose() => compositeDisposable.Dispose();
}
