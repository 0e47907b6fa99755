/*
 * Turns operating-system power events into a wake-up stream. Each PowerModeChanged event whose
 * mode is Resume is logged, mapped to Unit and pushed into a subject that consumers observe.
 */
using DeepL.Utilities.Logging;
using DeepL.Utilities.Extensions;
using DeepL.ViewModels.SleepMode;
using Microsoft.Win32;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace DeepL.Views.SleepMode
{
    internal class SleepModeViewModel : ISleepModeViewModel
    {
        private readonly Subject<Unit> observeWakeUp = new Subject<Unit>();
        /// <summary>
        /// AsObservable hides the subject, so subscribers cannot push values into it themselves.
        /// </summary>
        public IObservable<Unit> ObserveWakeUp => observeWakeUp.AsObservable();

        public SleepModeViewModel(ILogger logger, CompositeDisposable compositeDisposable)
        {
            // The handler stays attached to SystemEvents until compositeDisposable is disposed.
            // Suspend and status-change events are dropped by the filter.
            Observable
                .FromEventPattern<PowerModeChangedEventHandler, PowerModeChangedEventArgs>(
                    h => SystemEvents.PowerModeChanged += h,
                    h => SystemEvents.PowerModeChanged -= h)
                .Where(e => e.EventArgs.Mode == PowerModes.Resume)
                .Do(_ => logger.Info("[{class}] " + "OS woke up from sleep mode", nameof(SleepModeViewModel)))
                .SelectUnit()
                .Subscribe(observeWakeUp)
                .DisposeLaterBy(compositeDisposable);
        }
    }
}
