/*
 * Streams of requests for the main window. Page switches and display requests carry the target
 * page, while minimize, send-to-back, hide and show carry only a Unit signal.
 */
using System;
using System.Reactive;

namespace DeepL.ViewModels.MainWindow.Display;

/// <summary>
/// The requests the main window follows.
/// </summary>
public interface IObserveMainWindowRequests
{
    IObservable<MainWindowPage> ObserveMainWindowPageSwitchRequest { get; }

    IObservable<MainWindowPage> ObserveDisplayMainWindowRequest { get; }

    IObservable<Unit> ObserveMinimizeMainWindowRequest { get; }

    IObservable<Unit> ObserveSendMainWindowToBackRequest { get; }

    IObservable<Unit> ObserveHideMainWindowRequest { get; }

    IObservable<Unit> ObserveShowMainWindowRequest { get; }
}
