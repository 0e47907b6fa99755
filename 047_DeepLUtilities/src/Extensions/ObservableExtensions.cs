/*
 * Rx helpers: one maps every value to Unit, the other lets the first value of a burst through and
 * drops the rest.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;

namespace DeepL.Utilities.Extensions
{
    public static class ObservableExtensions
    {
        public static IObservable<Unit> SelectUnit<T>(this IObservable<T> source) => source.Select(_ => Unit.Default);

        /// <summary>
        /// Passes a value on at once and then drops the values that follow within the interval.
        /// </summary>
        public static IObservable<T> ThrottleFirst<T>(this IObservable<T> source, TimeSpan interval)
        {
            // Defer gives each subscription its own lastPassed, so subscribers do not throttle one
            // another.
            return Observable.Defer(() =>
            {
                DateTimeOffset? lastPassed = null;
                return source.Where(_ =>
                {
                    var now = DateTimeOffset.UtcNow;
                    // With a 1 s interval, values at 0, 0.4 and 1.2 s pass at 0 and 1.2; the
                    // dropped 0.4 one does not restart the window.
                    if (lastPassed is not null && now - lastPassed < interval)
                    {
                        return false;
                    }

                    lastPassed = now;
                    return true;
                });
            });
        }
    }
}
