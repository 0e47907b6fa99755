using System.Reactive.Concurrency;

namespace DeepL.Utilities.Scheduling
{
    /// <summary>
    /// Gives the scheduler of the UI thread.
    /// </summary>
    public interface IHaveMainScheduler
    {
        IScheduler MainScheduler { get; }
    }
}
