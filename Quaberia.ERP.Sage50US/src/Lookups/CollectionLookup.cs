/*
 * Answers whether a name occurs in a fixed read-only collection, with the subclass's GetName
 * giving each item's name. Lookup first checks a list of names already matched, then scans the
 * collection and caches the first match; it returns the name on a hit and null otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace Quaberia.ERP.Sage50US.Lookups
{
    internal abstract class CollectionLookup<T>
    {
        abstract internal string GetName(T t);

        private ReadOnlyCollection<T> m_Collection = null;
        private List<string> m_Cache = null;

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

        internal string Lookup(string value)
        {
            string result = null;

            // Only successful names are cached, so an absent name costs a full scan on every call;
            // matching uses string ==, which is case-sensitive.
            if (m_Cache.Contains(value))
            {
                result = value;
            }
            else
            {
                foreach (T item in m_Collection)
                {
                    if (GetName(item) == value)
                    {
                        result = value;

                        m_Cache.Add(value);

                        break;
                    }
                }
            }

            return result;
        }
    }
}
