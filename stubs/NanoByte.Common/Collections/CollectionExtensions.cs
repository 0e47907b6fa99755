// Stand-in for the collection extensions of the NanoByte.Common package (not served on NuGet): the
// ones the code calls, AddRange and Remove of several elements.
namespace NanoByte.Common.Collections;

public static class CollectionExtensions
{
    /// <summary>
    /// Adds the elements one by one, in their order.
    /// </summary>
    public static void AddRange<TCollection, TElements>(this ICollection<TCollection> collection, IEnumerable<TElements> elements)
        where TElements : TCollection
    {
        foreach (var element in elements)
            collection.Add(element);
    }

    /// <summary>
    /// Removes each of the elements; returns true when at least one was removed.
    /// </summary>
    public static bool Remove<TCollection, TElements>(this ICollection<TCollection> collection, IEnumerable<TElements> elements)
        where TElements : TCollection
    {
        var removed = false;
        foreach (var element in elements.ToList())
            removed |= collection.Remove(element);
        return removed;
    }
}
