using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DeepL.Utilities.DI;

namespace DeepL.Utilities.Events
{
    /// <summary>
    /// Hands each published message to the observers of its runtime type (or of a base type or
    /// interface of it), synchronously on the publishing thread. Messages published while nobody
    /// observes are dropped.
    /// </summary>
    internal sealed class EventAggregator : IEventAggregator, IContainerInstance
    {
        // Publishers run on any thread; the subject serializes them for the observers.
        private readonly ISubject<object> messages = Subject.Synchronize(new Subject<object>());

        public void Publish(object message) => messages.OnNext(message);

        public IObservable<T> Observe<T>() => messages.OfType<T>();
    }
}
