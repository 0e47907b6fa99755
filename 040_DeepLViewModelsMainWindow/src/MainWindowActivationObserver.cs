/*
 * Turns change notifications of the window state's IsActive property into a stream of the
 * activation flag itself.
 */
using System;
using System.Reactive.Linq;
using DeepL.Utilities.DI;
using DeepL.Utilities.Extensions;

namespace DeepL.ViewModels.MainWindow
{
    /// <summary>
    /// Follows the window's IsActive, which the window sets on activation and deactivation.
    /// </summary>
    sealed class MainWindowActivationObserver : IMainWindowActivationObserver, IContainerInstance
    {
        public MainWindowActivationObserver(IMainWindowStateViewModel mainWindowStateViewModel)
        {
            // Each notification is mapped to IsActive as read at that moment, so subscribers get
            // true or false rather than the property name.
            ObserveMainWindowActivation = mainWindowStateViewModel
                .ObserveProperty(nameof(IMainWindowStateViewModel.IsActive))
                .Select(_ => mainWindowStateViewModel.IsActive);
        }

        public IObservable<bool> ObserveMainWindowActivation { get; }
    }
}
