using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.CRM.HubSpot.Api;
using Quaberia.CRM.HubSpot.Api.Objects;
using Quaberia.CRM.HubSpot.Model;

namespace Quaberia.CRM.HubSpot.Helpers
{
    /// <summary>
    /// Performs key lookups using the Search API and caches the response. For owner this lookups all owners
    /// using the Owner API and caches the response. This is far more efficient than doing individual
    /// lookups as a job runs.
    /// </summary>
    public class LookupHelper
    {
        /// <summary>
        /// Key = Object Type ID, Key Property, Key Value<br />
        /// Value = One or more HubSpot objects, or null if the object could not be found by the key
        /// </summary>
        private Dictionary<(string objectTypeId, string keyProperty, string keyValue), List<HubSpotObject>> _keyLookupCache;
        /// <summary>
        /// Stays null until the first OwnerLookup, so the whole owner list is fetched at most once
        /// per instance unless a fetch fails.
        /// </summary>
        private List<Owner> _ownerCache;

        private ObjectApi _objectApi;
        private OwnerApi _ownerApi;

        public LookupHelper(ObjectApi objectApi, OwnerApi ownerApi)
        {
            _keyLookupCache = new Dictionary<(string objectTypeId, string keyProperty, string keyValue), List<HubSpotObject>>();
            _ownerCache = null;

            _objectApi = objectApi;
            _ownerApi = ownerApi;
        }

        /// <summary>
        /// Performs key lookups. If the key value has been looked up before it will be loaded from cache.
        /// </summary>
        /// <returns>Dictionary where Key = keyValue parameter and Value = HubSpot objects, or null if the object could not be found using the key</returns>
        public Dictionary<String, List<HubSpotObject>> KeyLookup(String objectTypeId, String keyProperty, IEnumerable<String> keyValues, Int32 keyBatchSize = 10, Int32 pageSize = 100)
        {
            // Materialised into a list so cached keys can be removed in place and the batches
            // below can skip and take over it.
            var keyValuesToLookup = keyValues.ToList();

            // Remove any already cached key values from the look in list
            for (int i = 0; i < keyValuesToLookup.Count();) // This for loop tests each key value in keyValuesToLookup
                                                            //- only if a key value needs to be removed does i get incremented implicitly via RemoveAt
            {
                var key = (objectTypeId, keyProperty, keyValuesToLookup[i]);
                // Removing shifts the next key down to index i, so i only advances when a key is
                // kept.
                if (_keyLookupCache.ContainsKey(key)) keyValuesToLookup.RemoveAt(i);
                else i++; // Next
            }

            // Perform the key lookups in batches - We can pass up to 'keyBatchSize' (10 at the moment) keys in a single request
            int startAt = 0;
            // Declared outside both loops, so the first request of a later batch starts from the
            // previous response's paging value when one is left over.
            SearchResponse response = null;
            while (startAt < keyValuesToLookup.Count())
            {
                // Deferred query; it is enumerated again for the filter values and for the step
                // size, so keyValuesToLookup must not change inside this loop.
                var keysBatch = keyValuesToLookup.Skip(startAt).Take(keyBatchSize);

                FilterGroup filterGroup = new FilterGroup()
                {
                    Filters = new List<Filter> { new Filter()
                                {
                                    PropertyName = keyProperty,
                                    Operator = FilterOperatorEnum.IN,
                                    Values = keysBatch.ToArray()
                                }
                            }
                };

                // Handle searches that have paginated results - make further requests until there are no more results
                do
                {
                    SearchRequest searchRequest = new SearchRequest()
                    {
                        After = response?.Paging?.Next?.After,
                        FilterGroups = new List<FilterGroup> { filterGroup },
                        Limit = pageSize,
                        Properties = new List<String> { keyProperty }
                    };

                    response = _objectApi.Search(objectTypeId, searchRequest);

                    // Store each object from the response into the cache
                    foreach (var obj in response.Results)
                    {
                        // An object without the key property is cached under a null key value,
                        // which no caller key will normally match.
                        var keyValue = obj.Properties?.FirstOrDefault(p => p.Name == keyProperty)?.Value;
                        var key = (objectTypeId, keyProperty, keyValue);

                        // One key value can match several objects, so results are gathered into a
                        // list rather than replacing each other.
                        if (!_keyLookupCache.ContainsKey(key)) _keyLookupCache[key] = new();
                        _keyLookupCache[key].Add(obj);
                    }
                } while (!String.IsNullOrEmpty(response?.Paging?.Next?.After));

                // Next batch
                startAt += keysBatch.Count();
            }

            // Build results list - return all key values passed to this method
            // Any contacts that could not be found will have a value of null
            var result = new Dictionary<String, List<HubSpotObject>>();
            // Iterates the caller's original sequence, so a duplicate key value maps to the same
            // entry and a null key value would throw on the dictionary insert.
            foreach (var keyValue in keyValues)
            {
                var key = (objectTypeId, keyProperty, keyValue);

                // Cache null on any keys that didn't get a response
                if (!_keyLookupCache.ContainsKey(key)) _keyLookupCache[key] = null;

                result[keyValue] = _keyLookupCache[key];
            }

            return result;
        }

        /// <summary>
        /// Pulls all owners from HubSpot and caches them - then matches against the property filter provided
        /// </summary>
        /// <returns>A list of matches - could be multiple - List is empty when no matches in found</returns>
        public List<Owner> OwnerLookup(List<LookupProperty> lookupProperties)
        {
            IEnumerable<Owner> owners;

            if (_ownerCache == null)
            {
                Paging paging = null;

                _ownerCache = new List<Owner>();

                // Get all owners using the Owners API and cache them
                try
                {
                    do
                    {
                        // Pages of 100 owners are requested until no paging value comes back.
                        var response = _ownerApi.List(100, paging?.Next?.After);

                        _ownerCache.AddRange(response.Results);
                        paging = response.Paging;
                    } while (!String.IsNullOrEmpty(paging?.Next?.After));
                }
                catch (Exception)
                {
                    // Ensure re-looking up the owner works correctly
                    _ownerCache = null;
                    // Resetting to null lets the next call retry the full fetch instead of
                    // filtering a partial list.
                    throw;
                }
            }

            // Each Where wraps the previous one, so every filter must match; an empty filter list
            // returns all owners.
            owners = _ownerCache;
            // Apply all filters
            foreach (var filter in lookupProperties) owners = owners.Where(LookupPropertyToPredicate(filter));

            return owners.ToList();
        }

        /// <summary>
        /// Matching is ordinal and case sensitive; numeric IDs are compared as strings, so a value
        /// like "007" will not match 7.
        /// </summary>
        private Func<Owner, Boolean> LookupPropertyToPredicate(LookupProperty property)
        {
            switch (property.Name)
            {
                case "email":
                    return (o) => { return o.Email == property.Value; };
                case "firstName":
                    return (o) => { return o.FirstName == property.Value; };
                case "lastName":
                    return (o) => { return o.LastName == property.Value; };
                case "id":
                    return (o) => { return o.Id?.ToString() == property.Value; };
                case "userId":
                    return (o) => { return o.UserId?.ToString() == property.Value; };
                case "userIdIncludingInactive":
                    return (o) => { return o.UserIdIncludingInactive?.ToString() == property.Value; };
            }

            // Unknown names throw here, when the filter is built, before any owner is tested.
            throw new NotSupportedException($"Filtering owners by the '{property.Name}' property is not supported");
        }
    }
}
