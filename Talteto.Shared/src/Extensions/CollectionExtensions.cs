/*
 * Empties an ObservableCollection by removing the item at index 0 until Count reaches zero, so
 * each removal raises its own change notification instead of a single reset.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace Talteto.Shared.Extensions
{
    public static class CollectionExtensions
    {
        public static void ClearHack<T>(this ObservableCollection<T> enumerable)
        {
            while (enumerable.Count() > 0)
            {
                enumerable.RemoveAt(0);
            }
        }
    }
}
