/*
 * Contract for a nudge shown beside quick translate that signals closing through an observable,
 * exposes localized texts and a close command, and reports being shown.
 */
using MrMeeseeks.ResXToViewModelGenerator;
using System;
using System.Reactive;
using System.Windows.Input;

namespace DeepL.ViewModels.QuickTranslate;

public interface IQuickTranslateNudgeViewModel
{
    public IObservable<Unit> ObserveCloseSignals { get; }
    public ICurrentTextsViewModel CurrentTextsViewModel { get; }
    public ICommand CloseNudgeCommand { get; }

    public void OnNudgeShown();
    public void SendNudgeShownStatistic();
}
