/*
 * Extension methods that prune a list in place. Two of them drop Variable entries whose key or
 * value text is null or empty. The third removes any later item that the comparison reports equal
 * to an earlier one, so the first occurrence is the one kept.
 */
using System.Collections.Generic;

namespace Quaberia.Core.Objects
{
    public static class ListExtensions
    {
        public static void RemoveBlankKeys<T>(this List<Variable> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (string.IsNullOrEmpty(list[i].Key))
                {
                    list.RemoveAt(i);
                    // Step back so the item that shifted into slot i is checked too; otherwise the
                    // second of two adjacent blanks would survive.
                    i--;
                }
            }
        }
        
        public static void RemoveBlankValues<T>(this List<Variable> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (string.IsNullOrEmpty((string)list[i].Value))
                {
                    list.RemoveAt(i);
                    i--;
                }
            }
        }

        public static void RemoveDuplicates<T>(this List<T> list, System.Comparison<T> comparison)
        {
            for (var current = 0; current < list.Count; current++)
            {
                // Scanning from the end keeps the remaining indices valid after RemoveAt. Example:
                // [a, b, a] with equal a's becomes [a, b].
                for (var next = list.Count - 1; next > current; next--)

                    if (comparison(list[current], list[next]) == 0) list.RemoveAt(next);
            }
        }
    }
}
