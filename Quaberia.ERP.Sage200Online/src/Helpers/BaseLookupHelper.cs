using System;
using System.Collections.Generic;
using System.Linq;

using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Helpers
{
    /// <summary>
    /// Finds records of one Sage 200 resource by their lookup value (or id), keeping what it found
    /// for the rest of the run.
    /// </summary>
    /// <typeparam name="T">The record type.</typeparam>
    /// <typeparam name="TLookup">The type of the value a record is looked up by.</typeparam>
    public abstract class BaseLookupHelper<T, TLookup> where T : class, IHasId, new()
    {
        private readonly Dictionary<TLookup, T> _cache = new Dictionary<TLookup, T>();

        protected Sage200OnlineApiClient Client { get; private set; }

        public BaseLookupHelper(Sage200OnlineApiClient client)
        {
            Client = client;
        }

        protected abstract string GetResource();

        public abstract TLookup GetLookupValue(T record);

        protected abstract void SetLookupValue(T record, TLookup lookupValue);

        protected abstract ODataParameters GetParameters(TLookup lookupValue);

        protected abstract TLookup GetStringAsTLookupValue(string stringLookupValue);

        /// <summary>
        /// Gets the id of the record: its own id when set, else the id of the record found by its
        /// lookup value. A record that is not found is created when autoCreate is set, else fails
        /// when failOnNoMatch is set, else gives null. No record gives null.
        /// </summary>
        public int? GetId(T record, bool failOnNoMatch = false, bool autoCreate = false)
        {
            if (record == null)
            {
                return null;
            }

            if (record.id.HasValue)
            {
                return record.id;
            }

            TLookup lookupValue = GetLookupValue(record);
            T found = Find(lookupValue);

            if (found == null && autoCreate)
            {
                found = Client.Post<T>(GetResource(), (object)record);
                UpdateCache(lookupValue, found);
            }

            if (found == null && failOnNoMatch)
            {
                throw new Exception($"No {typeof(T).Name} was found in Sage 200 with the {DescribeLookupValue(record)}.");
            }

            return found?.id;
        }

        /// <summary>
        /// Gets the id of the record with the lookup value; null when none is found and
        /// failOnNoMatch is not set.
        /// </summary>
        public int? GetId(TLookup lookupValue, bool failOnNoMatch)
        {
            var record = new T();
            SetLookupValue(record, lookupValue);

            return GetId(record, failOnNoMatch);
        }

        /// <summary>
        /// Gets the record with the id as it stands now; null for no id, or when none is found and
        /// failOnNoMatch is not set.
        /// </summary>
        public T GetRecord(int? id, bool failOnNoMatch = false)
        {
            if (!id.HasValue)
            {
                return null;
            }

            T record = Client.Get<T>(GetResource(), new ODataParameters() { Filter = "id eq " + id.Value }).FirstOrDefault();

            if (record == null && failOnNoMatch)
            {
                throw new Exception($"No {typeof(T).Name} was found in Sage 200 with the id {id.Value}.");
            }

            return record;
        }

        /// <summary>
        /// Keeps the record under its lookup value, so later lookups find it without a call.
        /// </summary>
        public void UpdateCache(TLookup lookupValue, T record)
        {
            if (record == null)
            {
                return;
            }

            if (lookupValue != null)
            {
                _cache[lookupValue] = record;
            }
        }

        private T Find(TLookup lookupValue)
        {
            if (lookupValue != null && _cache.TryGetValue(lookupValue, out T cached))
            {
                return cached;
            }

            T record = Client.Get<T>(GetResource(), GetParameters(lookupValue)).FirstOrDefault();
            UpdateCache(lookupValue, record);

            return record;
        }

        private string DescribeLookupValue(T record)
        {
            var filter = GetParameters(GetLookupValue(record)).Filter;

            return string.IsNullOrEmpty(filter) ? "values given" : "criteria " + filter;
        }
    }

    /// <summary>
    /// A lookup helper whose records are looked up by a text value.
    /// </summary>
    public abstract class BaseStringLookupHelper<T> : BaseLookupHelper<T, string> where T : class, IHasId, new()
    {
        public BaseStringLookupHelper(Sage200OnlineApiClient client) : base(client)
        {
        }

        protected override string GetStringAsTLookupValue(string stringLookupValue)
        {
            return stringLookupValue;
        }
    }
}
