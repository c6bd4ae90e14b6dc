/*
 * Resolves the Business Central id for a record by trying, in order, the Id it already carries, a
 * truth table keyed by its ExternalId, and then each OData filter its subclass builds, queried
 * through the API. Two per-instance dictionaries cache results: one from filter to id and one from
 * id to record, so repeat lookups and eTag reads skip the API call. GetId writes the resolved id
 * back onto the record. ByCodeLookup and ByNumberLookup each supply a single equality filter on
 * code or number.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;
using System;
using System.Collections.Generic;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup
{
    public abstract class BaseLookup<TRecord, TApi> where TRecord : BaseDynamics365Object where TApi : IGettableApi<TRecord>
    {
        /// <summary>
        /// Maps a filter string to the id it matched; a null value records that the filter found
        /// nothing, so that filter is not queried again on this instance.
        /// </summary>
        private Dictionary<string, string> _idCache = new Dictionary<string, string>();
        /// <summary>
        /// Maps an id to the last record seen for it, which is where GetETag reads the ODataETag
        /// from.
        /// </summary>
        private Dictionary<string, TRecord> _recordCache = new Dictionary<string, TRecord>();
        private TApi _api;
        private string _recordTypeName;
        /// <summary>
        /// Restricts both list and get calls to the id field.
        /// </summary>
        private List<string> _selectFields;

        public BaseLookup(TApi api)
        {
            _api = api;
            _recordTypeName = typeof(TRecord).GetFriendlyName();
            _selectFields = new List<string> { "id" };
        }

        /// <summary>
        /// Returns the filters to try in order; an empty list means the record has no key fields
        /// set, which makes GetId throw when failOnNoMatch is true.
        /// </summary>
        protected abstract List<string> GetSearchFilters(TRecord record);

        /// <summary>
        /// With failOnNoMatch false and no match, this returns null instead of throwing.
        /// </summary>
        public Guid? GetIdAsGuid(TRecord record, ILog log, bool failOnNoMatch = true)
        {
            string strId = GetId(record, log, failOnNoMatch);
            if (!string.IsNullOrEmpty(strId))
                return new Guid(strId);
            return null;
        }

        public string GetId(TRecord record, ILog log, bool failOnNoMatch = true)
        {
            string id = null;

            if (record != null)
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
                        // An empty result here falls through to the filter search below.
                        id = Core.RunTime.Truth.GetInternalId(record, record.ExternalId);
                    }

                    if (string.IsNullOrEmpty(id))
                    {
                        var searchFilters = GetSearchFilters(record);

                        if (searchFilters != null && searchFilters.Count > 0)
                        {
                            // The first filter that yields a non-null id wins; a cached null for
                            // one filter moves on to the next. If none match, the message joins
                            // every filter with " or ".
                            foreach (string filter in searchFilters)
                            {
                                id = GetId(record, filter, log);
                                if (id != null)
                                    break;
                            }
                            if (failOnNoMatch && string.IsNullOrEmpty(id))
                                throw new Exception("No " + _recordTypeName + " was found where (" + string.Join(") or (", searchFilters) + ")");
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

                // Written back even when null, which happens only when failOnNoMatch is false.
                record.Id = id;
            }

            return id;
        }

        private string GetId(TRecord record, string filter, ILog log)
        {
            string id = null;

            if (_idCache.ContainsKey(filter))
            {
                id = _idCache[filter];
                log.Debug("Found the Id for the " + record.GetFriendlyIdentifier() + " in the lookup cache: " + id, LogLevelEnum.Task);
            }
            else
            {
                // Top = 2 is enough to tell a single match from an ambiguous one without fetching
                // every row.
                ODataParameters p = new ODataParameters() { Filter = filter, Top = 2, Select = _selectFields };
                var response = _api.List(p);
                if (response.Values.Count == 1)
                {
                    id = response.Values[0].Id;
                    log.Debug("Found the Id for the " + record.GetFriendlyIdentifier() + " by lookup where (" + filter + "): " + id, LogLevelEnum.Task);
                    UpdateCache(filter, response.Values[0]);
                }
                else if (response.Values.Count > 1)
                {
                    // Several matches always throw, whatever failOnNoMatch says, and nothing is
                    // cached for the filter.
                    throw new Exception("Found more than one " + _recordTypeName + " where " + filter);
                }
                else
                {
                    log.Debug("Could not find the Id for the " + record.GetFriendlyIdentifier() + " by lookup where (" + filter + ")", LogLevelEnum.Task);
                    // Caches the miss so the same filter is not queried again.
                    _idCache[filter] = null;
                }
            }
            return id;
        }

        public string GetETag(string id)
        {

            string eTag = null;

            // An empty id returns null without calling the API.
            if (!string.IsNullOrEmpty(id))
            {
                if (_recordCache.ContainsKey(id))
                {
                    eTag = _recordCache[id].ODataETag;
                }
                else
                {
                    ODataParameters p = new ODataParameters() { Select = _selectFields };
                    var record = _api.Get(id, p);
                    if (!string.IsNullOrEmpty(record?.ODataETag))
                    {
                        // A null filter updates only the record cache.
                        UpdateCache(null, record);
                        eTag = record.ODataETag;
                    }
                    else
                    {
                        // A missing record, or one returned without an eTag, throws.
                        throw new Exception("No " + _recordTypeName + " found with Id = " + id);
                    }
                }
            }
            return eTag;
        }

        /// <summary>
        /// Lets a caller register a record it already holds, for example after saving it, so later
        /// lookups by its code or number, and eTag reads by its Id, are served from the caches. The
        /// record must have its Id set, since the record cache is keyed by it.
        /// </summary>
        public void UpdateCache(TRecord record)
        {
            foreach (string filter in GetSearchFilters(record))
            {
                UpdateCache(filter, record);
            }
        }

        private void UpdateCache(string filter, TRecord record)
        {
            if (filter != null)
                _idCache[filter] = record.Id;

            if (record != null)
                _recordCache[record.Id] = record;
        }
    }

    public class ByCodeLookup<TRecord, TApi> : BaseLookup<TRecord, TApi> where TRecord : BaseDynamics365Object, IHasCode where TApi : IGettableApi<TRecord>
    {
        public ByCodeLookup(TApi api) : base(api) { }

        protected override List<string> GetSearchFilters(TRecord record)
        {
            List<string> filters = new List<string>();
            if (!string.IsNullOrEmpty(record.Code))
            {
                // Single quotes are doubled for an OData string literal, so a code of O'B becomes
                // the filter code eq 'O''B'.
                filters.Add("code eq '" + record.Code.Replace("'", "''") + "'");
            }
            return filters;
        }
    }

    public class ByNumberLookup<TRecord, TApi> : BaseLookup<TRecord, TApi> where TRecord : BaseDynamics365Object, IHasNumber where TApi : IGettableApi<TRecord>
    {
        public ByNumberLookup(TApi api) : base(api) { }

        protected override List<string> GetSearchFilters(TRecord record)
        {
            List<string> filters = new List<string>();
            if (!string.IsNullOrEmpty(record.Number))
            {
                // Quotes are escaped the same way as in the code filter.
                filters.Add("number eq '" + record.Number.Replace("'", "''") + "'");
            }
            return filters;
        }
    }
}
