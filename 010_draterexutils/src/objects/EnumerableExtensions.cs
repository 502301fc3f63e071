using System;
using System.Collections.Generic;
using System.Linq;

namespace draterex.utils.objects {
    public static class EnumerableExtensions {

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action) {
            foreach (var item in items) action(item);
        }

        /// <summary>
        /// The item with the smallest key (the first of equal ones), or default when there is none.
        /// </summary>
        public static T MinBy<T, TKey>(this IEnumerable<T> items, Func<T, TKey> key) {
            return items.OrderBy(key).FirstOrDefault();
        }
    }
}
