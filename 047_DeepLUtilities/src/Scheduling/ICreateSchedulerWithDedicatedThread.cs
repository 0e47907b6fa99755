using System.Reactive.Concurrency;
using System.Threading;

namespace DeepL.Utilities.Scheduling
{
    /// <summary>
    /// Creates a scheduler that runs all its work, in order, on one thread of its own. The
    /// scheduler is disposable; disposing it ends the thread.
    /// </summary>
    public interface ICreateSchedulerWithDedicatedThread
    {
        IScheduler CreateSchedulerWithDedicatedThread(ThreadPriority threadPriority = ThreadPriority.Normal, bool isBackground = false);
    }
}
