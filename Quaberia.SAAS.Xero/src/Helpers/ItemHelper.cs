/*
 * Looks up and creates Xero items through one XeroCoreApi instance, and keeps a per-instance cache
 * keyed by item code. GetItemsByCode answers from that cache first. It queries Xero only for codes
 * not yet seen, in batches of ten OR-ed Code filters. Codes that Xero does not have are cached as
 * null, so they are not queried again by the same instance. ImportItems sends items to Update in
 * chunks of 100 and retries a chunk once after a minute if Xero throttles it. It caches every
 * accepted item, so later lookups for those codes need no query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xero.Api.Core;
using Xero.Api.Core.Model;
using Xero.Api.Core.Response;
using Xero.Api.Infrastructure.Exceptions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;

namespace Quaberia.SAAS.Xero.Helpers
{
    public class ItemHelper
    {
        private XeroCoreApi _xeroApi;
        /// <summary>
        /// Values may be null for codes that were checked and not found; ContainsKey still treats
        /// those codes as cached.
        /// </summary>
        private Dictionary<string, Item> _itemCache = new Dictionary<string, Item>();

        public ItemHelper(XeroCoreApi xeroApi)
        {
            _xeroApi = xeroApi;
        }

        public Dictionary<string, Item> GetItemsByCode(IEnumerable<string> itemCodes, ILog log)
        {
            var itemsByCode = new Dictionary<string, Item>();

            // If items are in the cache then use those instead of querying Xero
            var itemCodesToQuery = new List<string>();
            // A code repeated in itemCodes that is not cached is queried twice, and its entry in
            // the result is simply overwritten.
            foreach (var itemCode in itemCodes)
            {
                if (_itemCache.ContainsKey(itemCode))
                {
                    itemsByCode[itemCode] = _itemCache[itemCode];
                }
                else
                {
                    itemCodesToQuery.Add(itemCode);
                }
            }

            var numberOfItemsChecked = 0;
            // Works through the uncached codes ten at a time. For example, 23 codes give queries
            // of 10, 10 and 3 codes, with numberOfItemsChecked going 0, 10, 20, 23.
            while (numberOfItemsChecked < itemCodesToQuery.Count)
            {
                var itemCodesBatch = itemCodesToQuery
                    .Skip(numberOfItemsChecked)
                    .Take(10);

                // For codes A and B this builds the filter Code=="A"||Code=="B", so one request
                // covers the whole batch.
                var queryFilter = string.Join("||", itemCodesBatch.Select(i => $@"Code==""{i}"""));
                log.Debug($"Checking if item code(s) '{string.Join("', '", itemCodesBatch)}' exist in Xero");
                var items = XeroApiHelper.GetData(new NullProgress(), log, () => _xeroApi.Items, queryFilter);
                foreach (var itemCode in itemCodesBatch)
                {
                    // Matching uses exact string equality on Code. A code with no returned item
                    // maps to null in both the result and the cache.
                    var item = items.FirstOrDefault(i => i.Code == itemCode);
                    itemsByCode[itemCode] = item;
                    _itemCache[itemCode] = item;
                }

                // itemCodesBatch is a deferred LINQ query that is re-evaluated here, so this
                // yields the batch size, which is 10 or fewer on the last batch.
                numberOfItemsChecked += itemCodesBatch.Count();
            }

            return itemsByCode;
        }

        /// <summary>
        /// Returns only the items Xero accepted. Items that fail validation are logged as errors
        /// rather than thrown, so callers can compare the result with the input.
        /// </summary>
        public List<Item> ImportItems(IEnumerable<Item> items, ILog log)
        {
            var createdItems = new List<Item>();

            int numberOfItemsImported = 0;
            // items is enumerated again for each count and each chunk, so it must yield the same
            // sequence on every pass.
            while (numberOfItemsImported < items.Count())
            {
                var itemChunk = items.Skip(numberOfItemsImported).Take(100);

                // Asks Xero to report validation errors on each item rather than rejecting the
                // whole chunk. The ValidationStatus check below relies on this.
                _xeroApi.Items.SummarizeErrors(false);

                IEnumerable<Item> result;
                try
                {
                    result = _xeroApi.Items.Update(itemChunk);
                }
                catch (XeroApiException ex)
                {
                    // A throttled chunk is retried exactly once after 60 seconds. If the retry
                    // also throws, that exception propagates out of the method.
                    if (XeroApiHelper.IsThrottlingError(ex))
                    {
                        log.Debug("The create item request was throttled by the Xero API. Waiting 60 seconds before retrying.");
                        Thread.Sleep(60 * 1000);
                        result = _xeroApi.Items.Update(itemChunk);
                    }
                    else
                    {
                        throw;
                    }
                }

                foreach (var item in result)
                {
                    if (item.ValidationStatus == global::Xero.Api.Core.Model.Status.ValidationStatus.Error)
                    {
                        if (item.Errors != null)
                        {
                            foreach (var error in item.Errors)
                            {
                                log.Error($"Failed to import the item with code '{item.Code}': {error.Message}");
                            }
                        }
                        else
                        {
                            log.Error($"Failed to import the item with code '{item.Code}': An unknown error occurred");
                        }
                    }
                    else
                    {
                        createdItems.Add(item);
                        // The item Xero returned replaces any cached entry for its code, including
                        // a null left by an earlier failed lookup.
                        _itemCache[item.Code] = item;
                    }
                }

                numberOfItemsImported += itemChunk.Count();
            }

            return createdItems;
        }
    }
}
