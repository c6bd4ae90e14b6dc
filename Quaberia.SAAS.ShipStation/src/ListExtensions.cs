using System.Collections.Generic;

namespace Quaberia.SAAS.ShipStation
{
    /// <summary>
    /// Adds to the lists of paged responses, which are declared as IList.
    /// </summary>
    internal static class ListExtensions
    {
        internal static void AddRange<T>(this IList<T> list, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                list.Add(item);
            }
        }
    }
}
