/*
 * Sorts an ObservableCollection in place, largest first, using Move so observers see move
 * notifications.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace DordaTia.CodeAssistant.Extensions
{
    public static class ObservableExtension
    {
        public static void Sort<T>(this ObservableCollection<T> collection) where T : System.IComparable<T>
        {
            var sorted = collection.OrderByDescending(x => x).ToList();
            for (int i = 0; i < sorted.Count(); i++)
                collection.Move(collection.ToList().IndexOf(sorted[i], i), i);
        }
    }
}
