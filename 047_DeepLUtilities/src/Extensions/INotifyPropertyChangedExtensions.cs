/*
 * Turns an object's PropertyChanged event into an Rx stream of property names. The second overload
 * passes on only the names it is given.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;

namespace DeepL.Utilities.Extensions
{
    public static class INotifyPropertyChangedExtensions
    {
        public static IObservable<string> ObserveProperty(this INotifyPropertyChanged notifyPropertyChanged)
        {
            // The event handler is attached for each subscription and removed when that
            // subscription is disposed.
            return Observable
                .FromEventPattern<PropertyChangedEventArgs>(notifyPropertyChanged, nameof(INotifyPropertyChanged.PropertyChanged))
                .Select(e => e.EventArgs.PropertyName);
        }

        public static IObservable<string> ObserveProperty(
            this INotifyPropertyChanged notifyPropertyChanged,
            params string[] propertyNames
        )
        {
            // Contains uses default string equality, so names match case-sensitively. A call with
            // no names resolves to the first overload, while an explicitly empty array lets
            // nothing through.
            return Observable
                .FromEventPattern<PropertyChangedEventArgs>(notifyPropertyChanged, nameof(INotifyPropertyChanged.PropertyChanged))
                .Where(e => propertyNames.Contains(e.EventArgs.PropertyName))
                .Select(e => e.EventArgs.PropertyName);
        }
    }
}
