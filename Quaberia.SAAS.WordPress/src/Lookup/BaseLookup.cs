/*
 * Resolves WordPress record ids and fetches records for one REST collection, which the subclass
 * names through GetResource, and caches results for the lifetime of the lookup. GetId tries, in
 * order, an explicit id, the external id mapped for the workflow, and then a slug query; if none
 * matches it throws or returns null. GetRecord and GetRecords read from and fill an id-to-record
 * cache, while slug matches go into a separate slug-to-id cache. Every request goes to the wp/v2
 * namespace through the shared client, whose Execute throws on any status other than 200 or 201.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Quaberia.Core.RunTime;
using Quaberia.SAAS.WordPress.Client.Objects;
using Quaberia.SAAS.WordPress.Client;
using RestSharp;
using Quaberia.SAAS.WordPress.Interface;

namespace Quaberia.SAAS.WordPress.Lookup
{
    public abstract class BaseLookup<TRecord> where TRecord : BaseWordPressObject, new()
    {
        /// <summary>
        /// Slug to id, filled only by GetId. A miss is not cached, so an unknown slug is queried
        /// again each time.
        /// </summary>
        private Dictionary<string, int> _idCache;
        /// <summary>
        /// Id to record, filled by GetRecord and GetRecords; a later fetch replaces an earlier one.
        /// </summary>
        private Dictionary<int, TRecord> _recordCache;
        private WordPressApiClient _client;

        public BaseLookup(WordPressApiClient client)
        {
            _idCache = new Dictionary<string, int>();
            _recordCache = new Dictionary<int, TRecord>();
            _client = client;
        }

        public int? GetId(TRecord record, string workflowId, bool failOnNoMatch = true)
        {
            // they already provided the ID, nothing more to do!
            if (record.id != null)
            {
                return record.id;
            }

            // try to match by external_id
            if (!string.IsNullOrEmpty(record.external_id))
            {
                // If the mapped value isn't an integer, matching falls through to the slug.
                string internalId = Truth.GetInternalId(record, record.external_id, workflowId);
                int id;
                if (int.TryParse(internalId, out id))
                {
                    return id;
                }
            }

            // try to match by slug
            if (record is IHasSlug && !string.IsNullOrEmpty(((IHasSlug)record).slug))
            {
                IHasSlug hasSlug = record as IHasSlug;

                if (_idCache.ContainsKey(hasSlug.slug))
                {
                    return _idCache[hasSlug.slug];
                }

                // setup the request
                WordPressRequest request = new WordPressRequest();
                request.Namespace = "wp/v2";
                request.Resource = GetResource();
                request.AddQueryParameter("page", "1");
                // One result is enough, because only the first match's id is used.
                request.AddQueryParameter("per_page", "1");
                request.AddQueryParameter("slug", hasSlug.slug);

                RestResponse<List<TRecord>> response = _client.Execute<List<TRecord>>(request);
                if (response.Data != null)
                {
                    if (response.Data.Count > 0)
                    {
                        // Cached only on a hit; an empty list falls through to the failOnNoMatch
                        // check.
                        _idCache.Add(hasSlug.slug, response.Data[0].id.Value);
                        return response.Data[0].id;
                    }
                }
                else
                {
                    // A null Data throws here whatever failOnNoMatch says.
                    throw new Exception("Failed to parse the response from WordPress.");
                }
            }

            if (failOnNoMatch)
            {
                // Makes a singular noun for the message: "categories" becomes "category" and
                // "posts" becomes "post". The -ies rule runs first, so its "y" result is not
                // trimmed again.
                string errSingularSuffix = GetResource();
                if (errSingularSuffix.EndsWith("ies"))
                {
                    errSingularSuffix = errSingularSuffix.Substring(0, errSingularSuffix.Length - 3) + "y";
                }
                if (errSingularSuffix.EndsWith("s"))
                {
                    errSingularSuffix = errSingularSuffix.Substring(0, errSingularSuffix.Length - 1);
                }

                throw new Exception(string.Format("No id was provided for the {0} and no match was found based on external_id or slug", errSingularSuffix));
            }
            return null;
        }

        protected abstract string GetResource();

        public TRecord GetRecord(int? id, bool failOnNoMatch = true)
        {
            TRecord record = null;

            // A null, zero or negative id returns null without sending a request.
            if (id != null && id.Value > 0)
            {
                if (_recordCache.ContainsKey(id.Value))
                    record = _recordCache[id.Value];
                else
                {
                    // setup the request
                    WordPressRequest request = new WordPressRequest();
                    request.Namespace = "wp/v2";
                    request.Resource = string.Format("{0}/{1}", GetResource(), id);

                    // A status other than 200 or 201, such as a 404, throws inside Execute before
                    // failOnNoMatch is checked.
                    RestResponse<TRecord> response = _client.Execute<TRecord>(request);
                    if (response.Data != null)
                    {
                        UpdateCache(response.Data);
                        record = response.Data;
                    }
                    else if (failOnNoMatch)
                    {
                        throw new Exception(string.Format("No {0} found with id = {1}",
                            GetResource(),
                            id.Value));
                    }
                }
            }

            return record;
        }

        /// <summary>
        /// Returns cached records first and then fetched ones in server order, not in the order of
        /// ids. A cached id listed twice appears twice. A single id goes through GetRecord with
        /// failOnNoMatch false, so it can add a null entry; an empty list returns an empty list.
        /// </summary>
        public List<TRecord> GetRecords(List<int> ids)
        {
            List<TRecord> records = new List<TRecord>();


            if (ids.Count == 1)
            {
                records.Add(GetRecord(ids[0], false));
            }
            else if (ids.Count > 1)
            {
                List<int> idsToLoad = new List<int>();

                // some of the ids may be cached, so use them!
                foreach (int id in ids)
                {
                    if (_recordCache.ContainsKey(id))
                    {
                        records.Add(_recordCache[id]);
                    }
                    else
                    {
                        idsToLoad.Add(id);
                    }
                }

                if (idsToLoad.Count > 0)
                {
                    // WordPress doesn't provide a method to call to just load all records based on a list of ids.
                    // They are accessible by calling the respective GET endpoint, but it is paginated, so we have to load in chunks.
                    int i = 0;
                    // Loads in batches the size of the page: with a page size of 100 and 250
                    // uncached ids, three requests go out, for 100, 100 and 50 ids, each asking
                    // for page 1 with include set to that batch.
                    while (i < idsToLoad.Count)
                    {
                        // setup the request
                        WordPressRequest request = new WordPressRequest();
                        request.Namespace = "wp/v2";
                        request.Resource = GetResource();
                        request.AddQueryParameter("page", "1");
                        // The page size must match the Take below, or a batch could need more
                        // than one page.
                        request.AddQueryParameter("per_page", Consts.Default.PageSize.ToString());
                        IEnumerable<int> nextIds = idsToLoad.Skip(i).Take(Consts.Default.PageSize);
                        request.AddQueryParameter("include", string.Join(",", nextIds));

                        RestResponse<List<TRecord>> response = _client.Execute<List<TRecord>>(request);
                        if (response.Data != null)
                        {
                            records.AddRange(response.Data);
                            UpdateCache(response.Data);
                        }
                        else
                        {
                            throw new Exception("Failed to parse the response from WordPress.");
                        }

                        // Advances by the number of ids actually taken, so the last, shorter batch
                        // ends the loop.
                        i += nextIds.Count();
                    }
                }
            }

            return records;
        }

        private void UpdateCache(IEnumerable<TRecord> records)
        {
            foreach (TRecord record in records)
            {
                UpdateCache(record);
            }
        }

        private void UpdateCache(TRecord record)
        {
            // Insert or replace by id, so the newest fetch wins.
            if (!_recordCache.ContainsKey(record.id.Value))
            {
                _recordCache.Add(record.id.Value, record);
            }
            else
            {
                _recordCache[record.id.Value] = record;
            }
        }
    }
}
