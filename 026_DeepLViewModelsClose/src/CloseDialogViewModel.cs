/*
 * Backs a close-prompt window whose three commands each record a CloseDialogResult from their
 * answer plus the current SaveChoice, then fire ObserveCloseSignals so the view can close. Result
 * starts as Cancel without saving and stays that way if no command runs.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;

using DeepL.ViewModels.Helper;
using DeepL.Utilities.Extensions;

using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.Close;

internal sealed class CloseDialogViewModel : ViewModelBase, ICloseDialogViewModel
{
    /// <summary>
    /// Kept private and exposed only through AsObservable, so outside code can subscribe but cannot
    /// push signals.
    /// </summary>
    private readonly Subject<Unit> closeSignals = new();

    public IObservable<Unit> ObserveCloseSignals => closeSignals.AsObservable();
    public ICurrentTextsViewModel CurrentTextsViewModel { get; }
    public CloseDialogResult Result { get; private set; } = new CloseDialogResult(CloseDialogAnswer.Cancel, false);

    public CloseDialogViewModel(
        ICurrentTextsViewModel currentTextsViewModel
    )
    {
        CurrentTextsViewModel = currentTextsViewModel;

        QuitCommand = new SimpleCommand(OnQuit);
        RunInBackgroundCommand = new SimpleCommand(OnRunInBackground);
        CloseCommand = new SimpleCommand(OnCancel);
    }
    
    public ICommand CloseCommand { get; }
    public ICommand QuitCommand { get; }
    public ICommand RunInBackgroundCommand { get; }

    public bool SaveChoice {get; set;}

    private void OnRunInBackground() { SetResult(CloseDialogAnswer.RunInBackground); CloseWindow(); }
    private void OnQuit() { SetResult(CloseDialogAnswer.Quit); CloseWindow(); }
    private void OnCancel() { SetResult(CloseDialogAnswer.Cancel); CloseWindow(); }
    
    /// <summary>
    /// SaveChoice is read when a command fires, so changing it afterwards leaves Result unchanged.
    /// </summary>
    private void SetResult(CloseDialogAnswer answer) => Result = new CloseDialogResult(answer, SaveChoice);

    private void CloseWindow() => closeSignals.OnNextUnit();
}
