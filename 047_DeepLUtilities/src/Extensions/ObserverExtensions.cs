/*
 * Signals a Unit observer with one value, for events that carry no data.
 */
using System;
using System.Reactive;

namespace DeepL.Utilities.Extensions
{
    public static class ObserverExtensions
    {
        public static void OnNextUnit(this IObserver<Unit> observer) => observer.OnNext(Unit.Default);
    }
}
