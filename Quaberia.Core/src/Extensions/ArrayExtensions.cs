/*
 * Returns a new array of an array's items followed by extra values.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.Core.Extensions
{
    public static class ArrayExtensions
    {
        public static T[] Add<T>(this T[] array, params T[] values)
        {
            List<T> l = new List<T>();
            // A null array or null values count as empty rather than failing.
            if (array != null) { l.AddRange(array); }
            if (values != null && values.Length > 0) { l.AddRange(values); }
            T[] returnValue = l.ToArray();
            l.Clear();
            l = null;
            return returnValue;
        }
    }
}
