/*
 * Adds each item to the collection one at a time. A null source leaves the collection unchanged,
 * and the same collection is returned for chaining.
 */
using System.Collections.ObjectModel;

namespace Jetty_Mobile.Helpers.Extensions;

public static class ObservableCollectionExtensions
{
    public static ObservableCollection<T> AppendItems<T>(this ObservableCollection<T> collection, IEnumerable<T> items) where T : class
    {
        if (items != null)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }

        return collection;
    }
}
