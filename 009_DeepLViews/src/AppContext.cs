/*
 * Holds the services the application logic works with: an IPC facade, a background scheduler, a
 * lazily created main scheduler, an event publisher and a shared disposable container. The
 * constructor only stores them in read-only fields.
 */
using DeepL.Utilities.Events;
using DeepL.Utilities.Ipc;
using DeepL.Utilities.Scheduling;
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using DeepL.Utilities.Culture;

namespace DeepL.Views
{
    /// <summary>
    /// Business logic container
    /// </summary>
    internal partial class AppContext : IAppContext
    {
        private readonly IpcFacade ipcFacade;
        private readonly IHaveBackgroundScheduler haveBackgroundScheduler;
        /// <summary>
        /// Wrapped in Lazy so the main scheduler is obtained only when Value is first read, not
        /// when the context is built.
        /// </summary>
        private readonly Lazy<IHaveMainScheduler> haveMainScheduler;
        private readonly IEventPublisher eventPublisher;
        private readonly CompositeDisposable compositeDisposable;

        public AppContext(ICurrentCultureInfo currentCultureInfo, IpcFacade ipcFacade, IHaveBackgroundScheduler haveBackgroundScheduler, Lazy<IHaveMainScheduler> haveMainScheduler, IEventPublisher eventPublisher, CompositeDisposable compositeDisposable)
        {
            this.ipcFacade = ipcFacade;
            this.haveBackgroundScheduler = haveBackgroundScheduler;
            this.haveMainScheduler = haveMainScheduler;
            this.eventPublisher = eventPublisher;
            this.compositeDisposable = compositeDisposable;
        }
    }
}
