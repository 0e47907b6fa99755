using System;

namespace DeepL.Utilities.Events
{
    /// <summary>
    /// Observes the app-wide messages of one type.
    /// </summary>
    public interface IEventObserver
    {
        IObservable<T> Observe<T>();
    }
}
