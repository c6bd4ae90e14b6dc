using System;
using System.Collections.Generic;

using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;
using Sage.Peachtree.API.Exceptions;
using Sage.Peachtree.API.Collections.Generic;

namespace Quaberia.ERP.Sage50US.Lookups
{
    /// <summary>
    /// Defines a class which can perform lookups of various Sage entity types.
    /// </summary>
    /// <typeparam name="T">The Sage entity to find</typeparam>
    /// <typeparam name="R">The return type specific to the entity T</typeparam>
    /// <typeparam name="U">The entity type to return. Must match typeparam T or be inherited from it.</typeparam>
    abstract class EntityLookup<T, R, U>
        where T : Entity
        where R : LookupResult<U>
        , new()
        where U : T
    {
        /// <summary>
        /// Gets the singleton Sage entity factory for the entity type.
        /// </summary>
        internal abstract EntityFactoryBase<T> Factory { get; }
        /// <summary>
        /// Gets the static entity list for the entity type.
        /// </summary>
        internal abstract EntityList<T> List { get; }

        /// <summary>
        /// The Sage company
        /// </summary>
        internal Company Company = null;

        /// <summary>
        /// Holds both Guid strings and field-qualified values as keys; a field value is keyed
        /// with its field, so it does not collide with Guid text or with other fields.
        /// </summary>
        private Dictionary<string, R> m_ListCache = null;

        internal EntityLookup(Company company)
        {
            this.Company = company;
            this.m_ListCache = new Dictionary<string, R>();
        }

        ~EntityLookup()
        {
            this.Company = null;
            this.m_ListCache = null;
        }

        /// <summary>
        /// Creates a new <see cref="T:LookupResult`1"/> of type <typeparamref name="R"/>.
        /// </summary>
        /// <returns></returns>
        private R CreateResult()
        {
            // Each result needs the company, because its Factory and Value go through
            // Company.Factories.
            R result = new R();

            // injecting the Sage company
            result.Company = this.Company;

            return result;
        }

        /// <summary>
        /// Performs a lookup by the provided key.
        /// </summary>
        /// <param name="key">Entity key</param>
        /// <returns></returns>
        internal R FromKey(string key)
        {
            R result = CreateResult();
            Guid guid;

            // A key that is null or not a Guid returns an empty result and makes no call to Sage.
            if (Guid.TryParse(key, out guid))
            {
                result = this.FromReference(EntityReference.Create<T>(guid));
            }

            return result;
        }

        internal R FromReference(EntityReference reference)
        {
            // A reference of another entity type gives an empty result instead of a cast failure.
            if (reference is EntityReference<T>)
            {
                return FromReference((EntityReference<T>)reference);
            }
            else
            {
                return CreateResult();
            }
        }

        internal R FromReference(EntityReference<T> reference)
        {
            R result;
            string key = reference.Guid.ToString();

            // if we've already found the value, fetch from cache
            if(!m_ListCache.ContainsKey(key))
            {
                // Only hits are cached, so a missing record is queried again on each call.
                result = this.CreateResult();

                try
                {
                    if (!reference.IsEmpty)
                    {
                        T record = this.Factory.Load(reference);

                        if (record != null)
                        {
                            result.EntityReference = record.Key;

                            this.m_ListCache.Add(key, result);
                        }
                    }
                }
                catch(RecordNotFoundException) { }
                catch(Exception ex)
                {
                    if(Core.RunTime.CanLog)
                    {
                        Core.RunTime.ActiveWorkflow.Log.Warning("Unable to load a related " + typeof(T).Name + " record from Sage: " + ex.Message + System.Environment.NewLine + ex.StackTrace);
                    }
                }
            }
            else
            {
                result = m_ListCache[key];
            }

            return result;
        }

        /// <summary>
        /// Performs a lookup of a given field and the provided value.
        /// If the value is found, a <see cref="T:LookupResult`1"/> of type <typeparamref name="U"/> is returned.
        /// Otherwise, an empty <see cref="T:LookupResult`1"/> is returned.
        /// </summary>
        internal R FromField(string field, string value)
        {
            R result = this.CreateResult();
            EntityList<T> list = null;

            // skip empty lookups
            if (value != null)
            {
                // if we've already found the value, fetch from cache
                string cacheKey = field + "\0" + value;
                if (!this.m_ListCache.ContainsKey(cacheKey))
                {
                    // The list comes from the factory and is cleared before loading, so only rows
                    // from this query are read.
                    list = List;
                    list.Clear();

                    LoadModifiers modifiers = LoadModifiers.Create();

                    // The property path is the entity type name plus the field, e.g.
                    // "Customer.ID".
                    modifiers.Filters = FilterExpression.Equal(
                        FilterExpression.Property(string.Format("{0}.{1}", typeof(T).Name, field)),
                        FilterExpression.Constant(value));

                    list.Load(modifiers);

                    if (list.Count > 0)
                    {
                        // When several rows match, the first one returned wins.
                        result.EntityReference = list[0].Key;

                        this.m_ListCache.Add(cacheKey, result);
                    }
                }
                else
                {
                    result = this.m_ListCache[cacheKey];
                }
            }

            list = null;
            return result;
        }

        /// <summary>
        /// Results from this method are never cached, unlike FromField.
        /// </summary>
        internal R FromFields(FieldFilterList filter)
        {
            R result = CreateResult();
            EntityList<T> list = null;

            // skip empty lookups
            if(filter.Filters.Count > 0)
            {
                list = List;
                list.Clear();

                LoadModifiers modifiers = LoadModifiers.Create();
                Type dataType = typeof(T);

                modifiers.Filters = filter.ToFilterExpression(dataType);

                list.Load(modifiers);

                if(list.Count > 0)
                {
                    result.EntityReference = list[0].Key;
                }
            }

            list = null;
            return result;
        }

    }
}
