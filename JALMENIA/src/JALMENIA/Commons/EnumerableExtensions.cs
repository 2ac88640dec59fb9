using System.Collections;
using System.Collections.Generic;

namespace JALMENIA.Commons
{
    /// <summary>
    /// Extension methods over sequences. Func here is JALMENIA.Commons.Func, return type first.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Yields every item of the tree depth-first, each item before its children; null children
        /// mean a leaf.
        /// </summary>
        public static IEnumerable<T> WalkTree<T>(this IEnumerable<T> items, Func<IEnumerable<T>, T> getChildren)
        {
            foreach (T item in items)
            {
                yield return item;

                IEnumerable<T> children = getChildren(item);
                if (children != null)
                {
                    foreach (T child in WalkTree(children, getChildren))
                    {
                        yield return child;
                    }
                }
            }
        }

        /// <summary>
        /// Groups the items by key. Each list keeps the source order; keys enumerate in the order
        /// first seen, as a Dictionary with no removals does.
        /// </summary>
        public static IDictionary<K, List<T>> CollectByKey<T, K>(this IEnumerable<T> items, Func<K, T> getKey)
        {
            var groups = new Dictionary<K, List<T>>();
            foreach (T item in items)
            {
                K key = getKey(item);
                List<T> group;
                if (!groups.TryGetValue(key, out group))
                {
                    group = new List<T>();
                    groups.Add(key, group);
                }
                group.Add(item);
            }

            return groups;
        }

        /// <summary>
        /// Copies a non-generic sequence into a new list, casting each item to T.
        /// </summary>
        public static List<T> ToList<T>(this IEnumerable items)
        {
            var list = new List<T>();
            foreach (object item in items)
            {
                list.Add((T)item);
            }

            return list;
        }
    }
}
