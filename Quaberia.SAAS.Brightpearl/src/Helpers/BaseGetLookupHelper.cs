/*
 * Resolves an id by downloading every record of the resource and filtering them in memory rather
 * than through a search query. A single match returns its id and refreshes the base class caches
 * from the full list. Several matches throw. No match throws only when failOnNoMatch is set and
 * otherwise returns null.
 */
namespace Quaberia.SAAS.Brightpearl.Helpers
{
    using System;
    using System.Linq;
    using Quaberia.SAAS.Brightpearl.Client;
    using Quaberia.SAAS.Brightpearl.Interfaces;

    public abstract class BaseGetLookupHelper<TRecord, TLookup> : BaseLookupHelper<TRecord, TLookup> where TRecord : IHasId, new()
    {
        public BaseGetLookupHelper(BrightpearlApiClient client) : base(client) { }

        protected override int? LookupId(BrightpearlApiClient _client, TLookup lookupValue, bool failOnNoMatch = true)
        {
            var id = (int?) null;
            var records = _client.Get<TRecord>(GetService(), GetResource());
            // This is the static object.Equals, so two null values match and other values compare
            // by their own equality.
            var matches = records.Where(r => Equals(GetLookupValue(r), lookupValue));

            if (matches.Count() == 1)
            {
                id = matches.First().id;

                // Caching every fetched record, not only the match, lets later lookups of other
                // values skip the API call.
                foreach (var record in records)
                {
                    UpdateCache(GetLookupValue(record), record);
                }
            }
            else if (matches.Count() > 1)
            {
                throw new Exception(string.Format("Found multiple {0} matching '{1}'", GetResource(), lookupValue));
            }
            else if (failOnNoMatch)
            {
                throw new Exception(string.Format("No {0} found matching '{1}'", GetResource(), lookupValue));
            }

            return id;
        }
    }
}
