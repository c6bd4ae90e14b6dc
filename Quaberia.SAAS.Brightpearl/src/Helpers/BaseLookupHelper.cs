/*
 * Keeps two caches for one record type. The first is a dictionary from lookup value to id that
 * never expires. The second is a MemoryCache of whole records, keyed by id text, with a two-minute
 * sliding expiry. GetId tries the record's own id, then the id cache, then the subclass's
 * LookupId. GetRecords and GetRecord serve records from the record cache and fetch the rest
 * through LookupRecords, feeding both caches through UpdateCache.
 */
namespace Quaberia.SAAS.Brightpearl.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Caching;
    using Quaberia.SAAS.Brightpearl.Client;
    using Quaberia.SAAS.Brightpearl.Interfaces;
    using Quaberia.SAAS.Brightpearl.Objects;

    public abstract class BaseLookupHelper<TRecord, TLookup> where TRecord : IHasId, new()
    {
        /// <summary>
        /// Entries are only added or overwritten, never removed, so this grows for the life of the
        /// helper.
        /// </summary>
        private Dictionary<TLookup, int> _idCache;
        private MemoryCache _recordCache;

        private BrightpearlApiClient _client;

        private const int CacheExpirationMinutes = 2;

        protected abstract ServiceEnum GetService();

        protected abstract string GetResource();

        protected abstract TLookup GetLookupValue(TRecord record);

        protected abstract int? LookupId(BrightpearlApiClient client, TLookup lookupValue, bool failOnNoMatch = true);

        public BaseLookupHelper(BrightpearlApiClient client)
        {
            _idCache = new Dictionary<TLookup, int>();
            // Named per record type, for example BrightpearlAddressCache when TRecord is Address.
            _recordCache = new MemoryCache(string.Format("Brightpearl{0}Cache", typeof(TRecord).Name));
            _client = client;
        }

        /// <summary>
        /// An id already on the record wins, then a cached id, then a remote lookup. A null record
        /// returns null without throwing, whatever failOnNoMatch says.
        /// </summary>
        public int? GetId(TRecord record, bool failOnNoMatch = true)
        {
            var id = (int?)null;

            if (record != null)
            {
                if (record.id.HasValue)
                {
                    id = record.id;
                }
                else
                {
                    var lookupValue = GetLookupValue(record);

                    if (lookupValue != null)
                    {
                        if (_idCache.ContainsKey(lookupValue))
                        {
                            id = _idCache[lookupValue];
                        }
                        else
                        {
                            id = LookupId(_client, lookupValue, failOnNoMatch);
                        }
                    }
                    else if (failOnNoMatch)
                    {
                        throw new Exception(string.Format("No information was provided to identify the {0} to use", GetResource()));
                    }
                }
            }

            return id;
        }

        /// <summary>
        /// Changes the caller's list: cached ids and ids of zero or less are removed, so afterwards
        /// it holds only the ids that were fetched. The result lists cached records first, then
        /// fetched ones.
        /// </summary>
        public List<TRecord> GetRecords(List<int> ids)
        {
            var records = new List<TRecord>();

            // The index advances only when an id stays, because RemoveAt shifts the next id into
            // position i. For ids [5, 0, 7] with 5 cached: 5 is taken and removed, 0 is removed,
            // and 7 is left at index 0 to be fetched.
            for (var i = 0; i < ids.Count; )
            {
                var id = ids[i];

                if (id > 0)
                {
                    var cached = _recordCache[ids[i].ToString()];

                    if (cached != null)
                    {
                        records.Add((TRecord)cached);
                        ids.RemoveAt(i);
                    }
                    else
                    {
                        i += 1;
                    }
                }
                else
                {
                    ids.RemoveAt(i);
                }
            }

            if (ids.Count > 0)
            {
                // IdSetHelper groups the remaining ids into id-set strings, each of which becomes
                // one request path below.
                var idSets = IdSetHelper.BuildIdSets(ids, 512, Consts.Api.GetPageSize);

                foreach (var idSet in idSets)
                {
                    var rs = LookupRecords(_client, idSet);

                    foreach (var r in rs)
                    {
                        UpdateCache(GetLookupValue(r), r);
                    }

                    records.AddRange(rs);
                }
            }

            return records;
        }

        /// <summary>
        /// When the id is missing or not positive, or the API returns nothing, a new record
        /// carrying only that id is returned instead of null.
        /// </summary>
        public TRecord GetRecord(int? id)
        {
            if (id.HasValue && id.Value > 0)
            {
                var cached = _recordCache[id.Value.ToString()];

                if (cached != null)
                {
                    return (TRecord) cached;
                }

                var rs = LookupRecords(_client, id.Value.ToString());

                if (rs.Count > 0)
                {
                    // Only the first returned record is cached and returned.
                    UpdateCache(GetLookupValue(rs[0]), rs[0]);
                    return rs[0];
                }
            }

            return new TRecord { id = id };
        }

        /// <summary>
        /// record.id must have a value, since .Value throws InvalidOperationException otherwise.
        /// </summary>
        protected void UpdateCache(TLookup lookupValue, TRecord record)
        {
            UpdateCache(lookupValue, record.id.Value);
            _recordCache.Set(record.id.Value.ToString(), record, GetCacheItemPolicy());
        }

        /// <summary>
        /// A null lookup value is skipped, and an existing entry is overwritten, so the last write
        /// wins.
        /// </summary>
        protected void UpdateCache(TLookup lookupValue, int id)
        {
            if (lookupValue != null)
            {
                if (!_idCache.ContainsKey(lookupValue))
                {
                    _idCache.Add(lookupValue, id);
                }
                else
                {
                    _idCache[lookupValue] = id;
                }
            }
        }

        /// <summary>
        /// The two-minute window restarts each time the entry is read.
        /// </summary>
        private CacheItemPolicy GetCacheItemPolicy()
        {
            return new CacheItemPolicy
            {
                SlidingExpiration = new TimeSpan(0, CacheExpirationMinutes, 0)
            };
        }

        /// <summary>
        /// The request path is the resource and the id set joined by a slash, for example
        /// postal-address/12.
        /// </summary>
        protected virtual List<TRecord> LookupRecords(BrightpearlApiClient client, string idSet)
        {
            return _client.Get<TRecord>(GetService(), string.Format("{0}/{1}", GetResource(), idSet));
        }
    }
}
