/*
 * Join overloads for string arrays and sequences, all of which end in string.Join. Sequence
 * overloads copy to an array first and then reuse the array overloads. The filtered variants build
 * a list and join it with the given separator.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Lorletor.Extensions
{
    public static class StringJoinExtensions
    {
        public static string Join(this string[] values)
        {
            return string.Join(string.Empty, values);
        }

        public static string Join(this string[] values, string separator)
        {
            return string.Join(separator, values);
        }

        public static string Join(this string[] values, string separator, int startIndex, int count)
        {
            // A startIndex or count that falls outside the array makes string.Join throw
            // ArgumentOutOfRangeException.
            return string.Join(separator, values, startIndex, count);
        }

        public static string Join(this IEnumerable<string> values)
        {
            return values.ToArray().Join();
        }

        public static string Join(this IEnumerable<string> values, string separator)
        {
            return values.ToArray().Join(separator);
        }

        public static string Join(this IEnumerable<string> values, string separator, int startIndex, int count)
        {
            return values.ToArray().Join(separator, startIndex, count);
        }

        public static string JoinWhere(this IEnumerable<string> values, string separator, Func<string, bool> filter)
        {
            // The filter runs once for each element, and the matches go into a list that the
            // IEnumerable overload then copies to an array.
            var filteredValues = values.Where(v => filter(v)).ToList();
            return filteredValues.Join(separator);
        }

        public static string JoinSignificantStrings(this IEnumerable<string> values, string separator)
        {
            // Keeps only the strings for which IsNotInsignificant returns true.
            return values.JoinWhere(separator, s => s.IsNotInsignificant());
        }
    }
}
