using System;
using System.Reactive.Concurrency;
using System.Threading.Tasks;

namespace DeepL.Utilities.Extensions
{
    public static class SchedulerExtensions
    {
        /// <summary>
        /// Starts the asynchronous work on the scheduler; disposing the result before it starts
        /// cancels it.
        /// </summary>
        public static IDisposable ScheduleAsync(this IScheduler scheduler, Func<Task> action)
        {
            return scheduler.ScheduleAsync((_, _) => action());
        }

        /// <summary>
        /// Runs the action once on the scheduler, as soon as it can.
        /// </summary>
        public static IDisposable Schedule(this IScheduler scheduler, Action action)
        {
            return Scheduler.Schedule(scheduler, action);
        }
    }
}
