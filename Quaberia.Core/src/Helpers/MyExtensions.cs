/*
 * Splits a string at the first occurrence of a separator into the text before it and the text
 * after it, e.g. "a=b=c" with "=" gives "a" and "b=c".
 */
using System;
using System.Data.SqlClient;
using System.Data.OleDb;
using Quaberia.Core;

namespace Quaberia.Core.Helpers  
{
    public static class MyExtensions
    {
        public static void SplitOnce(this string value, string separator, out string part1, out string part2)
        {
            // A null part2 means no split: null input gives an empty part1, and a missing
            // separator gives part1 the whole value.
            if (value == null)
            {
                part1 = "";
                part2 = null;
            }
            else
            {
                int index = value.IndexOf(separator);
                if (index >= 0)
                {
                    part1 = value.Substring(0, index);
                    part2 = value.Substring(index + separator.Length);
                }
                else
                {
                    part1 = value;
                    part2 = null;
                }
            }
        }
    }
}
