/*
 * Finds Sage records of one entity type by GUID key, by entity reference, by a single field value
 * or by a combined field filter. Each outcome is wrapped in a lookup result that holds only the
 * record's reference. Subclasses supply the factory used for loads by reference and the list used
 * for filtered queries. Key and single-field hits are kept in one per-instance cache, so the same
 * result object comes back on repeat calls, while misses and multi-field queries always go to
 * Sage. A miss is an empty result with HasValue false, never null.
 */
using System;
using System.Collections.Generic;
using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;
using Sage.Peachtree.API.Collections.Generic;
using Sage.Peachtree.API.Exceptions;
using Quaberia.Core;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    /// <summary>
    /// T is the Sage entity type that is queried and loaded, R is the result type built for each
    /// lookup, and U is the type the result exposes, which must be T or derive from it.
    /// </summary>
    abstract class EntityLookup<T, R, U> 
        where T : Entity 
        where R : LookupResult<U>, new()
        where U : T
    {
        internal Company Company;

        /// <summary>
        /// GUID strings and field lookups share this cache; field entries are keyed by field name
        /// and value together. Only hits are stored, so misses are looked up
        /// again every time.
        /// </summary>
        private Dictionary<string, R> m_ListCache;

        internal EntityLookup(Company company)
        {
            Company = company;
            m_ListCache = new Dictionary<string, R>();
        }

        ~EntityLookup()
        {
            Company = null;
            m_ListCache = null;
        }


        /// <summary>
        /// Every result gets this lookup's Company so that its own factory property can reach Sage
        /// later.
        /// </summary>
        private R CreateResult()
        {
            R result = new R();
            result.Company = Company;
            return result;
        }


        internal R FromKey(string key)
        {
            R result = CreateResult();
            Guid keyGuid;
            // A key that is null, empty or not a GUID yields an empty result without touching Sage
            // or the cache.
            if (Guid.TryParse(key, out keyGuid))
            {
                result = FromReference(EntityReference.Create<T>(keyGuid));
            }
            return result;
        }

        internal R FromReference(EntityReference reference)
        {
            R result;
            // Only references typed for T are looked up, and any other reference gives an empty
            // result.
            if (reference is EntityReference<T>)
            {
                result = FromReference((EntityReference<T>)reference);
            }
            else
            {
                result = CreateResult();
            }

            return result;
        }

        internal R FromReference(EntityReference<T> reference)
        {
            R lookupResult;
            string guid = reference.Guid.ToString();

            // The GUID string is the cache key, so a second lookup of the same key returns the
            // same result object without loading again.
            if (!m_ListCache.ContainsKey(guid))
            {
                lookupResult = CreateResult();
                try
                {
                    // An empty reference is neither loaded nor cached, and it comes back as an
                    // empty result.
                    if (!reference.IsEmpty)
                    {
                        T record = Factory.Load(reference);
                        if (record != null)
                        {
                            // Only the record's Key is kept, and the record itself is reloaded
                            // whenever the result's Value is read.
                            lookupResult.EntityReference = record.Key;
                            m_ListCache.Add(guid, lookupResult);
                        }
                    }
                }
                catch (RecordNotFoundException)
                {
                    // let this one through so that you can add new records (e.g. customers, suppliers)
                }
                catch(System.Exception loadException)
                {
                    // Any other load failure is logged as a warning when logging is available and
                    // is otherwise swallowed, leaving an empty result.
                    if (RunTime.CanLog)
                    {
                        RunTime.ActiveWorkflow.Log.Warning("Unable to load a related " + typeof(T).Name + " record from Sage: " + loadException.Message + System.Environment.NewLine + loadException.StackTrace);
                    }
                }
            }
            else
            {
                lookupResult = m_ListCache[guid];
            }

            return lookupResult;
        }

        /// <summary>
        /// Matches on equality, and the first record wins when several match. The cache key is the
        /// field name and value together, so the same value for two different fields has separate entries.
        /// </summary>
        internal R FromField(string field, string value)
        {
            R lookupResult = CreateResult();
            EntityList<T> entityList = null;
            if (value != null)
            {
                // For example, the field Name with the value Acme gives the key Name:Acme.
                string cacheKey = field + ":" + value;
                if (!m_ListCache.ContainsKey(cacheKey))
                {
                    entityList = List;
                    // The list is cleared before loading so that the count and first row below
                    // reflect only this query.
                    entityList.Clear();
                    LoadModifiers lm = LoadModifiers.Create();
                    // The property path is the entity type name and the field joined by a dot, for
                    // example Customer.Name in a customer lookup.
                    lm.Filters = FilterExpression.Equal(FilterExpression.Property(string.Format("{0}.{1}", typeof(T).Name, field)), FilterExpression.Constant(value));
                    entityList.Load(lm);
                    if (entityList.Count > 0)
                    {
                        lookupResult.EntityReference = entityList[0].Key;
                        m_ListCache.Add(cacheKey, lookupResult);
                    }
                }
                else
                {
                    lookupResult = m_ListCache[cacheKey];
                }
            }
            entityList = null;
            return lookupResult;
        }


        internal R FromFields(FieldFilterList filter)
        {
            R lookupResult = CreateResult();
            EntityList<T> entityList = null;

            // An empty filter list returns an empty result without querying. Nothing here is
            // cached, so each call reloads from Sage.
            if (filter.Filters.Count > 0)
            {
                entityList = List;
                entityList.Clear();
                LoadModifiers lm = LoadModifiers.Create();
                Type jobNoteType = typeof(T);
                lm.Filters = filter.ToFilterExpression(jobNoteType);
                entityList.Load(lm);
                if (entityList.Count > 0)
                {
                    // As with FromField, the first loaded record wins when several match.
                    lookupResult.EntityReference = entityList[0].Key;
                }
            }
            entityList = null;
            return lookupResult;
        }

        internal abstract EntityFactoryBase<T> Factory { get; }
        internal abstract EntityList<T> List { get; }
    }
}
