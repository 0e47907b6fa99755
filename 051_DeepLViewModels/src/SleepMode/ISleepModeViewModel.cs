using System.Reactive;

namespace DeepL.ViewModels.SleepMode;

/// <summary>
/// Tells when the computer wakes up from sleep.
/// </summary>
public interface ISleepModeViewModel
{
    IObservable<Unit> ObserveWakeUp { get; }
}
