using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorletor.Extensions
{
    public static class IListExtensions
    {
        /// <summary>
        /// Adds the item to the list only if it is not already contained in the list.
        /// </summary>
        public static IList<T> AddUniquely<T>(this IList<T> list, T item)
        {
            // Contains uses the items' equality and scans the whole list, so each call is linear
            // in the list length.
            if (!list.Contains(item))
            {
                list.Add(item);
            }
            return list;
        }
        
        /// <summary>
        /// Swaps the items at index i and j if they are within the bounds of the list.
        /// </summary>
        public static IList<T> Swap<T>(this IList<T> list, int i, int j)
        {
            // All four checks run before any write, so a bad index leaves the list untouched. i
            // equal to j is allowed and changes nothing.
            if (i < 0) throw new ArgumentException("i must be greater than 0");
            if (j < 0) throw new ArgumentException("j must be greater than 0");
            if (i >= list.Count) throw new ArgumentException("i must be less than the Count of the list");
            if (j >= list.Count) throw new ArgumentException("j must be less than the Count of the list");

            var tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
            return list;
        }
        
        private static IList<T> MoveLeft<T>(this IList<T> list, int i, bool throwExceptionIfBadArgument)
        {
            // Index 0 has no left neighbour, so the valid range is 1 to Count - 1.
            if (i > 0 && i < list.Count)
            {
                list.Swap(i, i - 1);
            }
            else if (throwExceptionIfBadArgument)
            {
                throw new ArgumentException("i must be greater than 0 and less than the Count of the list");
            }
            return list;
        }
        
        /// <summary>
        /// Moves the index at i one space to the left, swapping it with the ith - 1 index if the parameter
        /// is "in range."
        /// </summary>
        /// <exception cref="ArgumentException">Thrown if the value of i is out of range.</exception>
        public static IList<T> MoveLeft<T>(this IList<T> list, int i)
        {
            MoveLeft(list, i, true);
            return list;
        }
        
        /// <summary>
        /// Moves the index at i one space to the left, swapping it with the ith - 1 index if the parameter
        /// is "in range."
        /// </summary>
        public static IList<T> MoveLeftIfPossible<T>(this IList<T> list, int i)
        {
            MoveLeft(list, i, false);
            return list;
        }
        
        private static IList<T> MoveRight<T>(this IList<T> list, int i, bool throwExceptionIfBadArgument)
        {
            // The last index has no right neighbour, so the valid range is 0 to Count - 2. An
            // empty list never qualifies.
            if (i >= 0 && i < list.Count - 1)
            {
                list.Swap(i, i + 1);
            }
            else if (throwExceptionIfBadArgument)
            {
                throw new ArgumentException("i must be greater than or equal to 0 and less than the Count of the list minus one");
            }
            return list;
        }
        
        /// <summary>
        /// Moves the index at i one space to the right, swapping it with the i + 1 index if the parameter
        /// is "in range."
        /// </summary>
        /// <exception cref="ArgumentException">Thrown if the value of i is out of range.</exception>
        public static IList<T> MoveRight<T>(this IList<T> list, int i)
        {
            MoveRight(list, i, true);
            return list;
        }
        
        /// <summary>
        /// Moves the index at i one space to the right, swapping it with the i + 1 index if the parameter
        /// is "in range."
        /// </summary>
        public static IList<T> MoveRightIfPossible<T>(this IList<T> list, int i)
        {
            MoveRight(list, i, false);
            return list;
        }

        public static IList<T> RemoveAll<T>(this IList<T> list, Func<T, Boolean> filter)
        {
            // Walks backwards so RemoveAt only shifts items already visited; walking forwards
            // would skip the item after each removal.
            for(int index = list.Count-1; index >= 0; index--)
            {
                if (filter(list[index])) list.RemoveAt(index);      
            }
            return list;
        }

        public static IList<T> RemoveNulls<T>(this IList<T> list)
        {
            return list.RemoveAll(x => x == null);
        }

        public static IList<String> RemoveInsignificantStrings(this IList<String> list)
        {
            return list.RemoveAll(s => s.IsInsignificant());
        }

        public static IList<T> AddAll<T>(this IList<T> list, IEnumerable<T> enumerable)
        {
            // A null source changes nothing.
            if (enumerable == null) return list;
            foreach (var item in enumerable) 
                list.Add(item);
            return list;
        }

        public static IList<T> AddAllUniquely<T>(this IList<T> list, IList<T> otherList)
        {
            if (otherList == null) return list;
            // Each add checks the growing list, so duplicates inside otherList collapse too.
            foreach (var item in otherList) 
                list.AddUniquely(item);
            return list;
        }

        /// <summary>
        /// Split points are dropped, and split points that are adjacent or at the ends make no
        /// empty groups, e.g. [1, 0, 0, 2, 3, 0] split on 0 gives [[1], [2, 3]].
        /// </summary>
        public static IList<IList<T>> Split<T>(this IList<T> list, Func<T, Boolean> isItemASplitPoint)
        {
            IList<IList<T>> splits = new List<IList<T>>();
            IList<T> currentSplit = new List<T>();
            foreach (var item in list)
            {
                if (isItemASplitPoint(item))
                {
                    if (currentSplit.Count != 0)
                    {
                        splits.Add(currentSplit);
                        // A fresh list is started so the group already stored is not appended to.
                        currentSplit = new List<T>();
                    }
                }
                else
                {
                    currentSplit.Add(item);
                }
            }
            if (currentSplit.Count != 0)
            {
                splits.Add(currentSplit);
            }
            return splits;
        }

        public static IList<T> Join<T>(this IList<IList<T>> list)
        {
            // The separator is default(T): null for references, 0 for int, e.g. [[1], [2, 3]]
            // gives [1, 0, 2, 3].
            return list.Join(default(T));
        }

        public static IList<T> Join<T>(this IList<IList<T>> list, T separator)
        {
            var joined = new List<T>();
            for (int i = 0; i < list.Count; i++)
            {
                IList<T> innerList = list[i];
                foreach (var item in innerList)
                    joined.Add(item);
                // The separator goes only between groups, never after the last. An empty inner
                // list still gets its separators.
                if (i < list.Count - 1)
                    joined.Add(separator);
            }
            return joined;
        }

        public static IList<T> Shuffle<T>(this IList<T> list)
        {
            // The shuffled copy is written back into the same list, so other references to it see
            // the new order.
            var shuffled = IEnumerableExtensions.ToShuffledList(list);
            for(int i = 0; i < list.Count; i++)
            {
                list[i] = shuffled[i];
            }
            return list;
        }
    }
}
