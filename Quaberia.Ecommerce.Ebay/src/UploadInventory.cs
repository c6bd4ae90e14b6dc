/*
 * Applies inventory quantity updates to eBay listings from a serialized list of inventory status
 * records, writing each record to a success file or a fail file. RunInternal opens the three files
 * and reads the input list, then optionally calls GetItemIds to fill in missing ItemIDs from the
 * seller's active listings. It then sends one ReviseInventoryStatus call per remaining record and
 * sorts the result with the two AddResponseToList overloads. The _successItems and _failItems
 * lists are shared by RunInternal and GetItemIds, so they must be reset before the lookup runs and
 * are serialized once at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Ebay.com.ebay;
using Quaberia.Ecommerce.Ebay.Objects;

namespace Quaberia.Ecommerce.Ebay
{
    [Serializable]
    [Task("Update Inventory", "Workflow")]
    [HelpLink("ebay/import-inventory-updates.html")]
    public class UploadInventory : EbayBase
    {
        #region Properties

        [Category("Ebay Settings")]
        [DisplayName("Input File")]
        [Description("Enter a filename or variable to read inventory data from.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("Ebay Settings")]
        [DisplayName("Success File")]
        [Description("The file to write successful records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("Ebay Settings")]
        [DisplayName("Fail File")]
        [Description("The file to write failed records to.")]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// When true, records with a SKU but no ItemID get their ItemID from a GetSellerList lookup
        /// before any update is sent; records still without an ItemID afterwards are failed rather
        /// than sent.
        /// </summary>
        [Category("Ebay Settings")]
        [DisplayName("Lookup Item IDs")]
        [Description("Set to true if you track inventory based on Item ID, but the input file only contains the SKUs.")]
        public bool LookupItemIds { get; set; }

        #endregion

        #region Members

        /// <summary>
        /// Shared by RunInternal and GetItemIds within one run; replaced with fresh lists per run
        /// and set to null after being written.
        /// </summary>
        private List<QuaberiaInventoryStatusType> _successItems = new List<QuaberiaInventoryStatusType>();
        private List<QuaberiaInventoryStatusType> _failItems = new List<QuaberiaInventoryStatusType>();

        #endregion

        public UploadInventory()
        {
            this.Name = "Update Inventory";
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            // With the "inventory" argument the default names become
            // ebay_import_inventory_success.xml and ebay_import_inventory_fail.xml.
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue,
                string.Format("ebay_import_{0}_success.xml", "inventory"));
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue,
                string.Format("ebay_import_{0}_fail.xml", "inventory"));
            LookupItemIds = false;
        }

        /// <summary>
        /// Returns the success file as the task output, or an empty QuaberiaObject if opening,
        /// reading or writing the files throws.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            QuaberiaObject output = new QuaberiaObject();

            try
            {
                // All three streams stay open for the whole run, so the output files are created
                // or truncated even when the connection or the lookup fails.
                using (Stream inputFile = InputFile.OpenRead("Input File"),
                    successFile = SuccessFile.OpenWrite("Success File", false, null, true),
                    failFile = FailFile.OpenWrite("Fail File", false, null, true))
                {
                    List<QuaberiaInventoryStatusType> items =
                        SerializeStreamHelper.Deserialize<List<QuaberiaInventoryStatusType>>(inputFile, null, null);
                    // Reset here, before GetItemIds, because the lookup adds records whose
                    // quantity already matches straight into _successItems.
                    _successItems = new List<QuaberiaInventoryStatusType>();
                    _failItems = new List<QuaberiaInventoryStatusType>();

                    try
                    {
                        if (Connect())
                        {
                            // Counted before the lookup, so it includes records that GetItemIds
                            // later removes from items as already up to date.
                            InCount = items.Count;

                            if (LookupItemIds)
                            {
                                // Plain items are looked up first and variations second, because
                                // each pass only picks records whose ItemID is still empty.
                                GetItemIds(items, false);
                                GetItemIds(items, true);
                            }

                            double currItem = 0;

                            foreach (QuaberiaInventoryStatusType item in items)
                            {
                                // A fresh service client is created and disposed for every record;
                                // the cancellation check runs inside it, so a cancelled run still
                                // creates one client before breaking.
                                using (var tc = GetAPIInterfaceService("ReviseInventoryStatus", _connection))
                                {
                                    if (progress.Cancelled)
                                        break;

                                    // A record with neither identifier cannot be addressed, so it
                                    // is failed without an API call.
                                    if (string.IsNullOrEmpty(item.SKU) && string.IsNullOrEmpty(item.ItemID))
                                    {
                                        string errMsg = "No SKU or ItemID was provided";
                                        log.Error(string.Format("Error updating {0}: {1}", GetFriendlyItemIdentifier(item), errMsg));
                                        AddResponseToList(_failItems, errMsg, SeverityCodeType.Error, item);
                                    }
                                    else if (LookupItemIds && string.IsNullOrEmpty(item.ItemID))
                                    {
                                        // Reached only after a lookup that found no listing (or no
                                        // matching variation) for this SKU.
                                        string errMsg = "No active listing was found with this SKU";
                                        log.Error(string.Format("Error updating {0}: {1}", GetFriendlyItemIdentifier(item), errMsg));
                                        AddResponseToList(_failItems, errMsg, SeverityCodeType.Error, item);
                                    }
                                    else
                                    {
                                        ReviseInventoryStatusRequestType request =
                                            new ReviseInventoryStatusRequestType();
                                        request.Version = "1211";
                                        // Each request carries exactly one inventory status, so
                                        // each response maps back to a single record.
                                        request.InventoryStatus = new[] {item.ToEbayInventoryStatusType()};

                                        ReviseInventoryStatusResponseType response =
                                            tc.ReviseInventoryStatus(request);

                                        if (response != null)
                                        {
                                            // Success needs both an Ack other than Failure and no
                                            // error entries; a response with errors but a
                                            // non-failure Ack is handled by the next branch.
                                            if (response.Ack != AckCodeType.Failure &&
                                                (response.Errors == null || response.Errors.Length == 0))
                                            {
                                                AddResponseToList(_successItems, response, item);
                                            }
                                            else if (response.Errors != null && response.Errors.Length > 0)
                                            {
                                                // Warnings are logged but do not fail the record;
                                                // any error whose severity is unspecified or not
                                                // Warning sets hasError.
                                                bool hasError = false;
                                                foreach (var errError in response.Errors)
                                                {
                                                    string msg = string.Format("Error updating {0}: {1} - {2}",
                                                        GetFriendlyItemIdentifier(item),
                                                        errError.ShortMessage, errError.LongMessage);

                                                    if (errError.SeverityCodeSpecified &&
                                                        errError.SeverityCode == SeverityCodeType.Warning)
                                                    {
                                                        log.Warning(msg);
                                                        continue;
                                                    }

                                                    log.Error(msg);
                                                    hasError = true;
                                                }

                                                // If every entry was a warning, the record counts as
                                                // a success even though the response carried errors.
                                                if (hasError)
                                                {
                                                    AddResponseToList(_failItems, response, item);
                                                }
                                                else
                                                {
                                                    AddResponseToList(_successItems, response, item);
                                                }
                                            }
                                            else
                                            {
                                                // Reached when Ack is Failure but no error entries
                                                // were returned.
                                                log.Error(string.Format("Error updating {0}: An unknown error occurred",
                                                    GetFriendlyItemIdentifier(item)));
                                                AddResponseToList(_failItems, response, item);
                                            }
                                        }
                                        else
                                        {
                                            log.Error(string.Format("An unknown error occurred when updating {0}.",
                                                GetFriendlyItemIdentifier(item)));
                                            // With a null response the overload falls back to
                                            // adding the original record.
                                            AddResponseToList(_failItems, response, item);
                                        }
                                    }
                                }

                                currItem++;
                                // Uses the count after any lookup removals; for example, the third
                                // of four records gives (3 / 4) * 100 = 75.
                                progress.Update((int) ((currItem / items.Count) * 100));
                            }

                            // A cancelled run ends Cancelled. Rows after the break are in
                            // neither output file.
                            LastResult = !progress.Cancelled
                                ? ResultCode.Success
                                : ResultCode.Cancelled;
                        }
                        else
                        {
                            LastResult = ResultCode.ConnectionFailed;
                            // Every input record goes to the fail file unchanged when the
                            // connection cannot be made.
                            _failItems.AddRange(items);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A lookup error thrown by GetItemIds lands here; the run ends Fail, but
                        // the records sorted so far are still written below.
                        LastResult = ResultCode.Fail;
                        log.Error(ex);
                    }

                    // Records skipped by a cancel appear in neither count.
                    OutCount = _successItems.Count;
                    ErrorCount = _failItems.Count;
                    SerializeStreamHelper.Serialize(successFile, _successItems);
                    output = SuccessFile.ToTaskReturnFile();
                    // The lists are cleared right after serialization so they are not kept after
                    // the run.
                    _successItems = null;
                    SerializeStreamHelper.Serialize(failFile, _failItems);
                    _failItems = null;
                }
            }
            catch (Exception ex)
            {
                // Covers failures opening the files, deserializing the input or writing the
                // results; no output file is returned in that case.
                LastResult = ResultCode.Fail;
                log.Error(ex);
            }

            progress.Complete();

            return output;
        }

        /// <summary>
        /// Fills in ItemID for records that have a SKU but no ItemID, by matching them against the
        /// seller's listings ending within the next 120 days. With variations false it matches
        /// records without a ParentSKU on their own SKU; with variations true it matches records
        /// with a ParentSKU on the listing's SKU and then looks for a variation with the record's
        /// SKU. Records whose quantity already equals the listing's are added to _successItems and
        /// removed from items so no update is sent for them.
        /// </summary>
        private void GetItemIds(List<QuaberiaInventoryStatusType> items, bool variations)
        {
            int pos = 0;
            IEnumerable<QuaberiaInventoryStatusType> matchingItems;
            IEnumerable<string> itemSKUs;

            if (variations)
            {
                matchingItems = items.Where(i =>
                    string.IsNullOrEmpty(i.ItemID) && !string.IsNullOrEmpty(i.SKU) &&
                    !string.IsNullOrEmpty(i.ParentSKU));
                // Several variations can share one parent, so parent SKUs are de-duplicated; for
                // example, three variations under parent P1 cost one SKU slot.
                itemSKUs = matchingItems.Select(i => i.ParentSKU).Distinct().ToArray();
            }
            else
            {
                matchingItems =
                    items.Where(i =>
                        string.IsNullOrEmpty(i.ItemID) && !string.IsNullOrEmpty(i.SKU) &&
                        string.IsNullOrEmpty(i.ParentSKU));
                itemSKUs = matchingItems.Select(i => i.SKU).Distinct().ToArray();
            }

            //An API call can have a maximum of 50 SKUs, we need to loop until we've looked up all of them
            while (pos < itemSKUs.Count())
            {
                //Get up to 50 item SKUs to send in this API call
                var currItems = itemSKUs.Skip(pos).Take(50);

                //Get details for these listings
                var request = new GetSellerListRequestType();
                request.Version = "1211";
                // Only the first page of up to 200 listings is requested for each batch of up to
                // 50 SKUs.
                request.DetailLevel = new[] {DetailLevelCodeType.ItemReturnDescription};
                request.IncludeVariations = variations;
                request.IncludeVariationsSpecified = true;
                request.Pagination = new PaginationType();
                request.Pagination.PageNumber = 1;
                request.Pagination.PageNumberSpecified = true;
                request.Pagination.EntriesPerPage = 200;
                request.Pagination.EntriesPerPageSpecified = true;

                // The end-time window runs from now to 120 days ahead in UTC, so only listings
                // that have not yet ended are matched.
                DateTime date = DateTime.Now.ToUniversalTime();
                request.EndTimeFrom = date;
                request.EndTimeFromSpecified = true;
                request.EndTimeTo = date.AddDays(120);
                request.EndTimeToSpecified = true;

                // Batching example: 120 distinct SKUs give requests of 50, 50 and 20, with pos
                // moving 0, 50, 100, 120.
                request.SKUArray = currItems.ToArray();

                using (var tc = GetAPIInterfaceService("GetSellerList", _connection))
                {
                    GetSellerListResponseType response = tc.GetSellerList(request);
                    // Any returned error, including a warning, aborts the whole lookup with an
                    // exception that RunInternal's inner catch handles.
                    if (response.Errors != null && response.Errors.Count() > 0)
                    {
                        throw new Exception("Error looking up item IDs: " +
                                            string.Join(Environment.NewLine,
                                                response.Errors.Select(e => e.LongMessage)));
                    }

                    if (response.ItemArray != null)
                    {
                        foreach (var item in response.ItemArray)
                        {
                            // For variations the listing's SKU is compared with the record's
                            // parent SKU; several records can match one listing.
                            var matches = variations
                                ? matchingItems.Where(i => i.ParentSKU == item.SKU).ToList()
                                : matchingItems.Where(i => i.SKU == item.SKU).ToList();

                            if (matches.Count() > 0)
                            {
                                foreach (var matchingItem in matches)
                                {
                                    if (variations)
                                    {
                                        // A parent listing without a variation of this SKU leaves
                                        // the record's ItemID empty, so RunInternal later fails it
                                        // as having no active listing.
                                        if (item.Variations == null || item.Variations.Variation == null
                                            || item.Variations.Variation.FirstOrDefault(v => v.SKU == matchingItem.SKU) == null)
                                        {
                                            Parent.Log.Error(
                                                $"Error looking up ItemID for {GetFriendlyItemIdentifier(matchingItem)}: The item with parent SKU '{matchingItem.ParentSKU}' does not contain a variation with SKU '{matchingItem.SKU}'");
                                            continue;
                                        }

                                        // The variation itself carries no separate ID here; the
                                        // parent listing's ItemID is used, and the SKU still tells
                                        // the variation apart in the update.
                                        matchingItem.ItemID = item.ItemID;

                                        VariationType variation = item.Variations.Variation.FirstOrDefault(v => v.SKU == matchingItem.SKU);
                                        // Equal quantities are reported as a Warning-level success
                                        // and the record is dropped from items, skipping the
                                        // update call.
                                        if (matchingItem.Quantity == variation.Quantity)
                                        {
                                            string msg = $@"The quantity for {GetFriendlyItemIdentifier(matchingItem)} is already set to {matchingItem.Quantity}";
                                            Parent.Log.Debug(msg);
                                            AddResponseToList(_successItems, msg, SeverityCodeType.Warning, matchingItem);
                                            items.Remove(matchingItem);
                                        }
                                    }
                                    else
                                    {
                                        // Plain items take the listing's ItemID directly and
                                        // compare against the listing's own quantity.
                                        matchingItem.ItemID = item.ItemID;
                                        if (matchingItem.Quantity == item.Quantity)
                                        {
                                            string msg = $@"The quantity for {GetFriendlyItemIdentifier(matchingItem)} is already set to {matchingItem.Quantity}";
                                            Parent.Log.Debug(msg);
                                            AddResponseToList(_successItems, msg, SeverityCodeType.Warning, matchingItem);
                                            items.Remove(matchingItem);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                pos += currItems.Count();
            }
        }

        /// <summary>
        /// Builds a log label from the most specific identifier; for example, ParentSKU "P1" and
        /// SKU "V1" give "variation with SKU 'V1'", while no SKU and ItemID 123 give "item with ID
        /// 123".
        /// </summary>
        private string GetFriendlyItemIdentifier(QuaberiaInventoryStatusType item)
        {
            string type = string.IsNullOrEmpty(item.ParentSKU) ? "item" : "variation";

            if (!string.IsNullOrEmpty(item.SKU))
            {
                return $"{type} with SKU '{item.SKU}'";
            }
            else if (!string.IsNullOrEmpty(item.ItemID))
            {
                return $"{type} with ID {item.ItemID}";
            }
            else
            {
                return type;
            }
        }

        /// <summary>
        /// Records the API's view of the item when available, keeping the record's ParentSKU and
        /// the response's errors; otherwise the original record is added, including when the
        /// response is null.
        /// </summary>
        private void AddResponseToList(List<QuaberiaInventoryStatusType> items, ReviseInventoryStatusResponseType response, QuaberiaInventoryStatusType item)
        {
            if (response != null && response.InventoryStatus != null && response.InventoryStatus.Length > 0)
            {
                // Only the first returned inventory status is used, matching the single status
                // sent per request.
                items.Add(new QuaberiaInventoryStatusType(response.InventoryStatus[0], item.ParentSKU, response.Errors));
            }
            else
            {
                items.Add(item);
            }
        }        

        /// <summary>
        /// Attaches a single custom error with the given severity to the record; an empty message
        /// adds the record with its errors untouched.
        /// </summary>
        private void AddResponseToList(List<QuaberiaInventoryStatusType> items, string error, SeverityCodeType severity, QuaberiaInventoryStatusType item)
        {
            if (!string.IsNullOrEmpty(error))
            {
                // Replaces any errors the record already had rather than appending to them.
                item.Errors = new[]
                {
                    new ErrorType()
                    {
                        SeverityCode = severity,
                        ErrorClassification = ErrorClassificationCodeType.CustomCode,
                        ErrorCode = "Quaberia Error",
                        LongMessage = error,
                        ShortMessage = error
                    }
                };
            }

            items.Add(item);
        }
    }
}
