/*
 * Resolves ids through the API search endpoint, with a SearchCriteria built from the record's
 * search parameters as the lookup value. Exactly one returned id is cached against the criteria.
 * More than one throws, and none throws only when failOnNoMatch is set.
 */
namespace Quaberia.SAAS.Brightpearl.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quaberia.SAAS.Brightpearl.Client;
    using Quaberia.SAAS.Brightpearl.Interfaces;

    public abstract class BaseSearchLookupHelper<TRecord> : BaseLookupHelper<TRecord, SearchCriteria> where TRecord : IHasId, new()
    {
        protected abstract string GetIdField();

        protected abstract List<SearchParameter> GetSearchParameters(TRecord record);

        public BaseSearchLookupHelper(BrightpearlApiClient client) : base(client) { }

        protected override int? LookupId(BrightpearlApiClient _client, SearchCriteria criteria, bool failOnNoMatch = true)
        {
            var id = (int?) null;
            var response = _client.Search(GetService(), GetResource(), criteria);
            var ids = SearchResponseHelper.GetRecordIds(response, GetIdField());

            if (ids.Count() == 1)
            {
                id = ids[0];
                // Only the id is cached here, since the search yields ids rather than full
                // records. A later cache hit depends on how SearchCriteria compares as a
                // dictionary key.
                UpdateCache(criteria, ids[0]);
            }
            else if (ids.Count() > 1)
            {
                throw new Exception(string.Format("Found {0} {1}s where {2}", response.metaData.resultsAvailable, GetResource(), criteria));
            }
            else if (failOnNoMatch)
            {
                throw new Exception(string.Format("No {0} found where {1}", GetResource(), criteria));
            }

            return id;
        }

        /// <summary>
        /// Returns null when the subclass supplies no parameters, which makes GetId throw or return
        /// null instead of searching.
        /// </summary>
        protected override SearchCriteria GetLookupValue(TRecord record)
        {
            var parameters = GetSearchParameters(record);

            if (parameters.Count > 0)
            {
                return new SearchCriteria
                {
                    Parameters = parameters
                };
            }

            return null;
        }
    }
}
