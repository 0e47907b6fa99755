using System.Reactive.Concurrency;

namespace DeepL.Utilities.Scheduling
{
    /// <summary>
    /// Gives a scheduler for work off the UI thread.
    /// </summary>
    public interface IHaveBackgroundScheduler
    {
        IScheduler BackgroundScheduler { get; }
    }
}
