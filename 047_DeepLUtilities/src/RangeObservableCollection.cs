#nullable enable

namespace DeepL.Utilities
{
    /// <summary>
    /// Observable collection whose AddRange raises one Reset notice after appending every item,
    /// rather than one notice per item.
    /// </summary>
    public class RangeObservableCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>
    {
        private bool suppressNotification;

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (!suppressNotification)
            {
                base.OnCollectionChanged(e);
            }
        }

        public void AddRange(System.Collections.Generic.IEnumerable<T> list)
        {
#pragma warning disable CC0031 // Use null-coalescing throw expression when checking arguments.
            if (list == null)
            {
                throw new System.ArgumentNullException(nameof(list));
            }
#pragma warning restore CC0031 // Use null-coalescing throw expression when checking arguments.

            suppressNotification = true;

            foreach (T item in list)
            {
                // Goes through InsertItem, whose own notice the override drops while suppression
                // is set.
                base.Add(item);
            }

            // If enumerating the input throws, this reset is skipped and all later change notices
            // stay suppressed.
            suppressNotification = false;
            // The event is a Reset, which bound views accept for any number of items; an empty
            // input still raises it.
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e = new(
              System.Collections.Specialized.NotifyCollectionChangedAction.Reset);
            OnCollectionChanged(e);
        }
    }
}
