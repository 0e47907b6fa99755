using System;

namespace DeepL.ViewModels.MainWindow
{
    /// <summary>
    /// Tells when the main window becomes active or inactive.
    /// </summary>
    public interface IMainWindowActivationObserver
    {
        IObservable<bool> ObserveMainWindowActivation { get; }
    }
}
