/*
 * Resolves the Business Central id of a record that sits under a parent record. It tries the
 * record's own Id, then the Truth entry for its ExternalId, then list queries under the parent
 * built from the subclass's search filters. Filter results are cached per parent id and filter
 * text, misses included, and fetched records are cached by id so GetETag can skip the call.
 * Neither cache is ever cleared, so answers last as long as the instance.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup
{
    public abstract class BaseChildLookup<TRecord, TApi> where TRecord : BaseDynamics365Object where TApi : IGettableChildApi<TRecord>
    {
        /// <summary>
        /// The key is (parent id, filter text); a null value marks a query that found nothing.
        /// </summary>
        private Dictionary<Tuple<string, string>, string> _idCache = new Dictionary<Tuple<string, string>, string>();
        /// <summary>
        /// Holds records by Id; here they are used only to supply ETags.
        /// </summary>
        private Dictionary<string, TRecord> _recordCache = new Dictionary<string, TRecord>();
        private TApi _api;
        private string _recordTypeName;
        private List<string> _selectFields;

        public BaseChildLookup(TApi api)
        {
            _api = api;
            _recordTypeName = typeof(TRecord).GetFriendlyName();
            // Queries select only the id, the one field this lookup reads besides the ETag.
            _selectFields = new List<string> { "id" };
        }

        protected abstract List<string> GetSearchFilters(TRecord record);

        public Guid? GetIdAsGuid(BaseDynamics365Object parent, TRecord record, ILog log, bool failOnNoMatch = true)
        {
            string strId = GetId(parent, record, log, failOnNoMatch);
            // A null or empty id yields null; a non-GUID string makes the Guid constructor throw
            // FormatException.
            if (!string.IsNullOrEmpty(strId))
                return new Guid(strId);
            return null;
        }

        public string GetId(BaseDynamics365Object parent, TRecord record, ILog log, bool failOnNoMatch = true)
        {
            string id = null;

            // With no parent Id or a null record, nothing is looked up, null is returned and
            // record.Id is left untouched.
            if ((parent != null) && (!String.IsNullOrEmpty(parent.Id)) && (record != null))
            {
                if (!string.IsNullOrEmpty(record.Id))
                {
                    id = record.Id;
                }
                else
                {
                    //check truth table
                    if (!string.IsNullOrWhiteSpace(record.ExternalId))
                    {
                        id = Core.RunTime.Truth.GetInternalId(record, record.ExternalId);
                    }

                    if (string.IsNullOrEmpty(id))
                    {
                        var searchFilters = GetSearchFilters(record);

                        if (searchFilters != null && searchFilters.Count > 0)
                        {
                            // Filters are tried in the subclass's order and the first hit wins.
                            // With [number eq 'A', displayName eq 'B'], for example, a match on
                            // number means the name is never queried.
                            foreach (string filter in searchFilters)
                            {
                                id = GetId(parent, record, filter, log);
                                if (id != null)
                                    break;
                            }
                            // With failOnNoMatch false, a miss returns null instead of throwing.
                            if (failOnNoMatch && string.IsNullOrEmpty(id))
                                throw new Exception("No " + _recordTypeName + " was found on the " + parent.GetFriendlyIdentifier() + " where (" + string.Join(") or (", searchFilters) + ")");
                        }
                        else if (failOnNoMatch)
                        {
                            throw new Exception("Unable to look up the " + _recordTypeName + ", please ensure at least one key field is specified.");
                        }
                    }
                    else
                    {
                        log.Debug("Found the Id for the " + record.GetFriendlyIdentifier() + " in the Truth Table: " + id, LogLevelEnum.Task);
                    }
                }

                // Writes the result back, so later calls with the same object return at once
                // through record.Id; a miss stores null here.
                record.Id = id;
            }

            return id;
        }

        private string GetId(BaseDynamics365Object parent, TRecord record, string filter, ILog log)
        {
            string id = null;

            Tuple<string,string> cacheKey = new Tuple<string,string>(parent.Id, filter);

            if (_idCache.ContainsKey(cacheKey))
            {
                id = _idCache[cacheKey];
                log.Debug("Found the Id for the " + record.GetFriendlyIdentifier() + " in the lookup cache: " + id, LogLevelEnum.Task);
            }
            else
            {
                // Top = 2 is enough to tell one match from several without fetching them all.
                ODataParameters p = new ODataParameters() { Filter = filter, Top = 2, Select = _selectFields };
                var response = _api.List(parent.Id, p);
                if (response.Values.Count == 1)
                {
                    id = response.Values[0].Id;
                    log.Debug("Found the Id for the " + record.GetFriendlyIdentifier() + " on the " + parent.GetFriendlyIdentifier() + " by lookup where (" + filter + "): " + id, LogLevelEnum.Task);
                    UpdateCache(cacheKey, response.Values[0]);
                }
                else if (response.Values.Count > 1)
                {
                    // Several matches throw instead of guessing. Nothing is cached in this case,
                    // so each later call queries and throws again.
                    throw new Exception("Found more than one " + _recordTypeName + " where " + filter + " on the " + parent.GetFriendlyIdentifier());
                }
                else
                {
                    log.Debug("Could not find the Id for the " + record.GetFriendlyIdentifier() + " on the " + parent.GetFriendlyIdentifier() + " by lookup where (" + filter + ")", LogLevelEnum.Task);
                    // Caching the miss makes repeated lookups for the same parent and filter
                    // return null without a query.
                    _idCache[cacheKey] = null;
                }
            }
            return id;
        }

        /// <summary>
        /// Serves the ETag from the record cache, or else fetches the record under the parent and
        /// caches it. It returns null if either id is empty and throws if no ETag comes back.
        /// </summary>
        public string GetETag(BaseDynamics365Object parent, string id)
        {
            string eTag = null;

            if (!string.IsNullOrEmpty(parent?.Id) && !string.IsNullOrEmpty(id))
            {
                if (_recordCache.ContainsKey(id))
                {
                    eTag = _recordCache[id].ODataETag;
                }
                else
                {
                    ODataParameters p = new ODataParameters() { Select = _selectFields };
                    var record = _api.Get(parent.Id, id, p);
                    if (!string.IsNullOrEmpty(record?.ODataETag))
                    {
                        // A null key skips the filter cache and only stores the record by Id.
                        UpdateCache((Tuple<string, string>)null, record);
                        eTag = record.ODataETag;
                    }
                    else
                    {
                        throw new Exception("No " + _recordTypeName + " was found with Id = " + id + " on the " + parent.GetType().GetFriendlyName() + " with Id = " + parent.Id);
                    }
                }
            }
            return eTag;
        }

        /// <summary>
        /// Stores a record under every filter it produces for a parent, so later GetId calls hit
        /// the cache; record.Id must be set because it keys the record cache.
        /// </summary>
        public void UpdateCache(string parentId, TRecord record)
        {
            foreach (string filter in GetSearchFilters(record))
            {
                UpdateCache(new Tuple<string, string>(parentId, filter), record);
            }
        }

        private void UpdateCache(Tuple<string, string> key, TRecord record)
        {
            if (key != null)
                _idCache[key] = record.Id;

            if (record != null)
                _recordCache[record.Id] = record;
        }
    }
}
