/*
 * Declares what views bind to on the close dialog view model, and a separate IDisplayCloseDialog
 * whose Show hands back the chosen CloseDialogResult.
 */
using System.Reactive;
using System.Windows.Input;

using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.Close;

public interface ICloseDialogViewModel
{
    ICurrentTextsViewModel CurrentTextsViewModel { get; }
    IObservable<Unit> ObserveCloseSignals { get; }
    bool SaveChoice { get; set; }
    CloseDialogResult Result { get; }
    ICommand CloseCommand { get; }
    ICommand QuitCommand { get; }
    ICommand RunInBackgroundCommand { get; }
}

public interface IDisplayCloseDialog
{
    CloseDialogResult Show();
}
