using System.Reactive.Concurrency;
using System.Threading;
using DeepL.Utilities.DI;

namespace DeepL.Utilities.Scheduling
{
    /// <summary>
    /// The main scheduler posts to the synchronization context of the thread that creates this
    /// owner; created on the UI thread, that is the dispatcher's. Without a context (no UI), the
    /// work runs in order on one background thread of its own.
    /// </summary>
    internal sealed class DispatcherSchedulerOwner : IHaveMainScheduler, IContainerInstance
    {
        public DispatcherSchedulerOwner()
        {
            MainScheduler = SynchronizationContext.Current is { } context
                ? new SynchronizationContextScheduler(context)
                : new EventLoopScheduler(start => new Thread(start) { IsBackground = true });
        }

        public IScheduler MainScheduler { get; }
    }
}
