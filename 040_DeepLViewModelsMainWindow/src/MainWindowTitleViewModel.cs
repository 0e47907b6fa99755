/*
 * Keeps the main window title in sync with the admin status. It subscribes to status changes,
 * starting with the current status. On each emission it sets the title on the main scheduler to
 * the localized product text, adding the localized admin label in brackets when running as admin.
 * The subscription lives until Dispose.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using DeepL.Utilities.Shell;
using DeepL.ViewModels.Helper;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.MainWindow
{
    sealed class MainWindowTitleViewModel : ViewModelBase, IMainWindowTitleViewModel, IContainerInstance, IDisposable
    {
        private readonly CompositeDisposable compositeDisposable = new CompositeDisposable();

        public string Title
        {
            get => title;
            private set => SetAndRaisePropertyChanged(ref title, value);
        }

        private string title = String.Empty;

        public MainWindowTitleViewModel(ICurrentTextsViewModel currentTextsViewModel, ICurrentAdminStatus currentAdminStatus, IHaveMainScheduler haveMainScheduler)
        {
            // StartWith sets the title right away for the current status. Later updates happen
            // only when the admin status emits; the texts are read at each emission.
            currentAdminStatus.ObserveAdminStatusChanges.StartWith(currentAdminStatus.AdminStatus)
                .ObserveOn(haveMainScheduler.MainScheduler)
                .Subscribe(status =>
                {
                    // For an admin the suffix is a space plus the admin label in square brackets.
                    // Otherwise the suffix is empty and the title is just the product text.
                    var adminText = status == AdminStatus.Admin ? $" [{currentTextsViewModel.CurrentTexts.windows_admin}]" : String.Empty;
                    Title = currentTextsViewModel.CurrentTexts.deepl + adminText;
                }).DisposeLaterBy(compositeDisposable);
        }

        public void Dispose() => compositeDisposable.Dispose();
    }
}
