using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DeepL.Utilities.DI;
using DeepL.ViewModels.MainWindow.Display;

namespace DeepL.ViewModels.MainWindow
{
    /// <summary>
    /// Passes the requests for the main window from the view models to the window, which follows them.
    /// </summary>
    sealed class ManageMainWindow : ISwitchMainWindowPage, IDisplayMainWindow, IObserveMainWindowRequests, IContainerInstance, IDisposable
    {
        private readonly Subject<MainWindowPage> pageSwitchRequests = new Subject<MainWindowPage>();
        private readonly Subject<MainWindowPage> displayRequests = new Subject<MainWindowPage>();
        private readonly Subject<Unit> minimizeRequests = new Subject<Unit>();
        private readonly Subject<Unit> sendToBackRequests = new Subject<Unit>();
        private readonly Subject<Unit> hideRequests = new Subject<Unit>();
        private readonly Subject<Unit> showRequests = new Subject<Unit>();

        public IObservable<MainWindowPage> ObserveMainWindowPageSwitchRequest => pageSwitchRequests.AsObservable();

        public IObservable<MainWindowPage> ObserveDisplayMainWindowRequest => displayRequests.AsObservable();

        public IObservable<Unit> ObserveMinimizeMainWindowRequest => minimizeRequests.AsObservable();

        public IObservable<Unit> ObserveSendMainWindowToBackRequest => sendToBackRequests.AsObservable();

        public IObservable<Unit> ObserveHideMainWindowRequest => hideRequests.AsObservable();

        public IObservable<Unit> ObserveShowMainWindowRequest => showRequests.AsObservable();

        public void SwitchPage(MainWindowPage page) => pageSwitchRequests.OnNext(page);

        public void DisplayWindow(MainWindowPage page) => displayRequests.OnNext(page);

        public void Dispose()
        {
            pageSwitchRequests.Dispose();
            displayRequests.Dispose();
            minimizeRequests.Dispose();
            sendToBackRequests.Dispose();
            hideRequests.Dispose();
            showRequests.Dispose();
        }
    }
}
