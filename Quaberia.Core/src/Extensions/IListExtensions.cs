/*
 * Adds list helpers for cloning each element through ICloneable, testing for null or empty,
 * swapping an element with a neighbour in place, and finding an element by reference identity.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Quaberia.Core.Extensions {
    public static class IListExtensions {
        public static List<T> CloneList<T>(this IList<T> listToClone) where T : ICloneable {
            // The depth of each copy depends on that element's Clone; the new list holds the
            // clones in the original order.
            return listToClone.Select(item => (T)item.Clone()).ToList();
        }

        public static bool IsNullOrEmpty<T>(this IList<T> list) {
            return (list == null || list.Count == 0);
        }

        public static void MoveUp<T>(this IList<T> list, int indexToMove) {
            // This swaps with the previous element, and index 0 is a no-op. For example, [a,b,c]
            // with index 2 becomes [a,c,b].
            if (indexToMove > 0) {
                var item = list[indexToMove - 1];
                list[indexToMove - 1] = list[indexToMove];
                list[indexToMove] = item;
            }
        }

        public static void MoveDown<T>(this IList<T> list, int indexToMove) {
            // This swaps with the next element, and the last index is a no-op. For example,
            // [a,b,c] with index 0 becomes [b,a,c].
            if (indexToMove < list.Count - 1) {
                var item = list[indexToMove + 1];
                list[indexToMove + 1] = list[indexToMove];
                list[indexToMove] = item;
            }
        }

        public static int IndexOfByReference<T>(this List<T> list, T item) {
            var index = -1;
            for (var i = 0; i < list.Count; i++) {
                // Unlike IndexOf, which uses Equals, this matches only the same instance.
                // Value-type items are boxed separately and never match.
                if (object.ReferenceEquals(list[i], item)) {
                    index = i;
                    break;
                }
            }
            return index;
        }
    }
}
