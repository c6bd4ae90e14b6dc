/*
 * Checks whether a string matches the name of any item in a fixed read-only collection, with each
 * subclass deciding through GetName how an item's name is read. Matches are remembered so that
 * repeat lookups skip the scan.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Quaberia.ERP.Sage50USV2023_0 .Lookups
{
    internal abstract class CollectionLookup<T>
    {
        internal CollectionLookup(ReadOnlyCollection<T> collection)
        {
            m_Collection = collection;
            m_Cache = new List<string>();
        }

        ~CollectionLookup()
        {
            m_Collection = null;
            m_Cache = null;
        }

        private ReadOnlyCollection<T> m_Collection;
        /// <summary>
        /// Holds only values that matched, so a value that was not found is scanned again on every
        /// call.
        /// </summary>
        private List<string> m_Cache;

        /// <summary>
        /// Returns a valid value if the return value exists in the collection passed in the constructor.
        /// Null if invalid.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal string Lookup(string value)
        {
            // Comparison is ordinal and case-sensitive. Example: with names A and B, Lookup("B")
            // scans, caches B and returns it; the next Lookup("B") returns from the cache.
            string retVal = null;
            if (m_Cache.Contains(value))
            {
                retVal = value;
            }
            else
            {
                foreach (T t in m_Collection)
                {
                    if (GetName(t) == value)
                    {
                        retVal = value;
                        m_Cache.Add(value);
                        break;
                    }

                }
            }
            return retVal;
        }

        internal abstract string GetName(T t);

    }
}
