// Stand-in for NanoByte.Common (not served on NuGet): the collection extensions the code calls.
using System.Collections.Generic;

namespace NanoByte.Common.Collections
{
    public static class CollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> elements)
        {
            foreach (T element in elements)
            {
                collection.Add(element);
            }
        }

        public static void Remove<T>(this ICollection<T> collection, IEnumerable<T> elements)
        {
            foreach (T element in elements)
            {
                collection.Remove(element);
            }
        }
    }
}
