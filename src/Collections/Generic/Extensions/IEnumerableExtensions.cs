/*
 * Extension methods that copy a sequence's items, in enumeration order, into an
 * ObservableCollection: either a new one that is returned, or an existing one they are appended
 * to.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Collections.Generic.Extensions
{
    public static class IEnumerableExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> list)
        {
            var coll = new ObservableCollection<T>();
            foreach (var item in list)
                coll.Add(item);
            return coll;
        }

        public static void AddToObservableCollection<T>(this IEnumerable<T> list, ObservableCollection<T> coll)
        {
            foreach (var item in list)
                coll.Add(item);
        }
    }
}
