/*
 * Fills lazy references with records fetched through the REST client and keeps every fetched
 * record in a per-instance cache keyed by resource string and id. PopulateRecords gathers uncached
 * ids, requests them in chunks of the page size with an Id-In filter, caches the results, then
 * copies cached records onto the references. PopulateRecord resolves one reference, optionally
 * under a parent resource, and caches a placeholder holding the exception message when the request
 * throws. Either method reuses records the other cached when their resource strings match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.Objects.Rest.References;
using Quaberia.VelriRen.RestApiClient;


namespace Quaberia.VelriRen.Helpers.REST
{
    public class ReferenceHelper
    {
        private VelriRenRestClient _client;
        /// <summary>
        /// Never cleared or evicted, so each record, error placeholders included, is reused for the
        /// helper's lifetime; the resource part of the key keeps different types and parent-scoped
        /// paths apart.
        /// </summary>
        private Dictionary<Tuple<string, int>, BaseVelriRenRestObject> _cache;
        /// <summary>
        /// Number of ids per request in PopulateRecords, also sent as PageSize so one response can
        /// hold a whole chunk.
        /// </summary>
        private int _pageSize;

        public ReferenceHelper(VelriRenRestClient client, int pageSize)
        {
            this._client = client;
            this._cache = new Dictionary<Tuple<string, int>, BaseVelriRenRestObject>();
            this._pageSize = pageSize;
        }

        /// <summary>
        /// Enumerates references twice, once to collect ids and once to assign records, so the
        /// sequence must yield the same items both times; null references and null ids are skipped.
        /// </summary>
        public void PopulateRecords<T>(IEnumerable<BaseFetchableReference<T>> references) where T : BaseVelriRenRestObject, new()
        {
            string resource = _client.GetResource(typeof(T));
            List<int> recordsToFetch = new List<int>();
            foreach (var reference in references)
            {
                if (reference == null)
                    continue;
                if (reference.id == null)
                    continue;
                var cacheKey = new Tuple<string, int>(resource, reference.id.Value);
                if (this._cache.ContainsKey(cacheKey)) continue;
                recordsToFetch.Add(cacheKey.Item2);
            }

            if (recordsToFetch.Count() > 0)
            {
                // Duplicate ids among the references are removed here, so each id is requested
                // once.
                recordsToFetch = recordsToFetch.Distinct().ToList();
                var totalRecordsToFetchCount = recordsToFetch.Count;
                int currentPageIndex = 1;
                // Ceiling division: 25 ids with page size 10 give 2 + 1 = 3 requests, the last one
                // carrying 5 ids.
                var totalPageCountToFetch = (totalRecordsToFetchCount / this._pageSize)
                                            + (totalRecordsToFetchCount % this._pageSize != 0 ? 1 : 0);

                //If the references are on another page, keep grabbing the next page until we've reached the end of the pages.
                do
                {
                    // Chunk n holds the ids from position (n-1)*pageSize onward; the request
                    // itself stays on page 1 because each request's filter asks only for its own
                    // chunk.
                    var currentPageRecords = GetCurrentPageRange(recordsToFetch, currentPageIndex, _pageSize);
                    //Paged api gets.
                    RequestParameters parameters = new RequestParameters()
                    {
                        Page = 1,  //Will always be page 1 because we are shifting the values as we iterate
                        PageSize = _pageSize,
                        Conditions =
                    {
                        new Condition()
                        {
                            Field = "Id",
                            Comparison = ComparisonEnum.In,
                            Value =  $"({string.Join(",", currentPageRecords)})"
                        }
                    }
                    };

                    var pagedRecords = _client.Get<T>(resource, parameters);

                    foreach (var record in pagedRecords.Data)
                    {
                        // A returned record without an id cannot be keyed, so it is dropped.
                        if (record.id == null)
                            continue;
                        var cacheKey = new Tuple<string, int>(resource, record.id.Value);
                        this._cache[cacheKey] = record;
                    }
                    //increment next page.
                    currentPageIndex++;

                } while (currentPageIndex <= totalPageCountToFetch);
            }

            // References whose ids the API did not return keep their current record.
            foreach (var reference in references)
            {
                if (reference == null)
                    continue;
                if (reference.id == null)
                    continue;

                var key = new Tuple<string, int>(resource, reference.id.Value);
                if (_cache.ContainsKey(key))
                    reference.record = (T)_cache[key];

            }
        }

        private List<int> GetCurrentPageRange(List<int> recordsToFetch, int currentPageIndex, int pageSize)
        {
            return recordsToFetch.Skip(pageSize * (currentPageIndex - 1)).Take(pageSize).ToList();
        }

        /// <summary>
        /// parentId goes into GetResource, so the same id under different parents gets separate
        /// cache entries whenever the resource paths differ.
        /// </summary>
        public void PopulateRecord<T>(BaseFetchableReference<T> reference, int? parentId = null) where T : BaseVelriRenRestObject, new()
        {
            if (reference == null)
                return;
            if (reference.id == null)
                return;

            string resource = this._client.GetResource(typeof(T), parentId);

            var cacheKey = new Tuple<string, int>(resource, reference.id.Value);
            if (this._cache.ContainsKey(cacheKey))
            {
                reference.record = (T)_cache[cacheKey];
                return;
            }

            T record = null;

            try
            {

                var result = this._client.GetSingle<T>(resource + "/" + reference.id.Value);

                // Null Data leaves record null, so nothing is cached and reference.record keeps
                // its current value.
                if (result.Data != null)
                    record = result.Data;

            }
            catch (Exception e)
            {
                // The placeholder has the reference's id and the exception message, and it is
                // cached, so later calls for this id return it instead of retrying.
                record = new T();
                record.id = reference.id;

                record.error = new ErrorResponse()
                {
                    message = e.Message
                };
            }

            finally
            {
                if (record != null)
                {
                    this._cache[cacheKey] = record;
                    reference.record = record;

                }

            }
        }

    }
}
