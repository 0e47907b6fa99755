/*
 * Turns a collection's CollectionChanged event into an observable stream of its sender and
 * arguments.
 */
using System;
using System.Collections.Specialized;
using System.Reactive;
using System.Reactive.Linq;

namespace DeepL.Utilities.Extensions
{
    public static class INotifyCollectionChangedExtensions
    {
        /// <summary>
        /// Emits on every CollectionChanged of the collection.
        /// </summary>
        public static IObservable<EventPattern<NotifyCollectionChangedEventArgs>> ObserveCollectionChanges(this INotifyCollectionChanged collection)
        {
            // The handler is attached on subscription and detached when the subscription is
            // disposed, so the collection keeps no handler once nobody listens.
            return Observable.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(
                handler => collection.CollectionChanged += handler,
                handler => collection.CollectionChanged -= handler);
        }
    }
}
