using System.Reactive.Concurrency;
using System.Threading;
using DeepL.Utilities.DI;

namespace DeepL.Utilities.Scheduling
{
    /// <summary>
    /// The schedulers that do not depend on the UI: the task pool for background work and event
    /// loops on dedicated threads.
    /// </summary>
    internal sealed class AppIndependentSchedulersOwner : IHaveBackgroundScheduler, ICreateSchedulerWithDedicatedThread, IContainerInstance
    {
        public IScheduler BackgroundScheduler => TaskPoolScheduler.Default;

        public IScheduler CreateSchedulerWithDedicatedThread(ThreadPriority threadPriority = ThreadPriority.Normal, bool isBackground = false)
        {
            return new EventLoopScheduler(start => new Thread(start) { Priority = threadPriority, IsBackground = isBackground });
        }
    }
}
