using System;
using System.Linq;


namespace WeltaFen.Objects
{
    /// <summary>
    /// Summary description for BaseCollectionExtensions.
    /// </summary>
    public static class BaseCollectionExtensions
    {
        /// <summary>
        /// First of or Default the collection.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <param name="func">The func to match.</param>
        /// <returns>First or default object from the collection.</returns>
        public static T FirstOrDefault<T>(this BaseCollection<T> collection, Func<T, bool> func) where T : BaseObject
        {
            // A null collection gives null instead of throwing, so callers can chain lookups on
            // missing lists.
            if (collection == null)
                return null;

            // Scans in list order and returns the first match; a null func throws on the first
            // item.
            foreach (var t in collection)
            {
                if (func(t))
                    return t;
            }

            // Null means no item matched, which also covers an empty collection.
            return null;
        }
    }
}
