/*
 * Resolves a lookup value to a record Id by searching a per-instance list of records that
 * subclasses supply, matching on the value each subclass reads from a record. The list is fetched
 * on the first GetId call and then reused by later calls on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.SAAS.Quikflw.Client;
using Quaberia.SAAS.Quikflw.Objects;

namespace Quaberia.SAAS.Quikflw.Helpers
{
    public abstract class BaseLookupHelper<TRecord, TLookup>
        where TRecord : QuikflwRecord, new()
    {
        private List<TRecord> _recordCache;

        public QuikflwApiClient _apiClient;

        public abstract TLookup GetLookupValue(TRecord record);
        protected abstract List<TRecord> GetCachedRecords();

        public BaseLookupHelper(QuikflwApiClient apiClient)
        {
            _apiClient = apiClient;
        }

        public string GetId(TLookup lookupValue, bool failOnNoMatch = true)
        {
            // The list is loaded only once, so records added after the first call are not found by
            // this instance.
            if (_recordCache == null)
            {
                _recordCache = GetCachedRecords();
            }

            // The first record in list order whose value equals the argument wins, and later
            // duplicates are ignored.
            var record = _recordCache.Where(i => GetLookupValue(i).Equals(lookupValue)).FirstOrDefault();

            var recordId = record?.Id;

            if (recordId != null)
            {
                return recordId;
            }

            // Both "no record matched" and "a matched record has a null Id" reach this point.
            if (!failOnNoMatch)
            {
                return null;
            }

            throw new Exception($"Lookup was unsuccessful, please ensure the value '{lookupValue}' for type '{typeof(TRecord).Name}' exists within Zigaflow.");
        }
    }
}
