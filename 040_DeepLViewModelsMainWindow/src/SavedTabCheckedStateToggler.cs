/*
 * Sets the main window's saved-tab checked flag by passing the assignment to the main scheduler
 * instead of writing it on the caller's thread.
 */
using DeepL.Utilities.DI;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.MainWindow.Display;
using DeepL.Utilities.Extensions;

namespace DeepL.ViewModels.MainWindow;

public class SavedTabCheckedStateToggler : ISavedTabCheckedStateToggler, IContainerInstance
{
    private readonly IMainWindowStateViewModel mainWindowStateViewModel;
    private readonly IHaveMainScheduler haveMainScheduler;

    public SavedTabCheckedStateToggler(
        IMainWindowStateViewModel mainWindowStateViewModel,
        IHaveMainScheduler haveMainScheduler
    )
    {
        this.mainWindowStateViewModel = mainWindowStateViewModel;
        this.haveMainScheduler = haveMainScheduler;
    }

    public void ChangeSavedTabCheckedState(bool isChecked)
    {
        // The lambda captures isChecked, so each call hands the scheduler its own value to assign.
        haveMainScheduler.MainScheduler.Schedule(() => mainWindowStateViewModel.IsSavedTabChecked = isChecked);
    }
}
