/*
 * Builds one combined inventory document from Peoplevox and writes it to the output file.
 * RunPeoplevoxInternal fetches sites, then optionally item types and inventory changes, then the
 * all-sites and per-site inventory summaries, all through GetData, which pages with GetRequest and
 * GetResponse until a page comes back shorter than the page size. Before each fetch, the user's
 * SearchClauses are reshaped for that request by a Compose method, which renames or filters
 * fields, in most cases on the list returned by CloneSearchClauses. Last, one InventoryItem is
 * built per all-sites summary row and joined to every site and to its per-site summary row by item
 * code and site reference, and the Inventory list is serialized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Converters;
using Quaberia.SAAS.Peoplevox.Enums;
using Quaberia.SAAS.Peoplevox.Helpers;
using Quaberia.SAAS.Peoplevox.Objects;
using Quaberia.SAAS.Peoplevox.PVXService;

namespace Quaberia.SAAS.Peoplevox.Tasks
{
    /// <summary>
    /// Exports inventory from Peoplevox.
    /// </summary>
    /// <wiki url="peoplevox/export-inventory.html" />
    [Task("Export Inventory", "Workflow")]
    [Serializable]
    [HelpLink("peoplevox/export-inventory.html")]
    public class ExportInventory : PeoplevoxBase
    {
        /// <summary>
        /// When true, the changes report is fetched, and its rows are attached only to site entries
        /// that also found a per-site summary row.
        /// </summary>
        [DisplayName("Export Item Inventory Changes")]
        [Description("Optionally export inventory changes for each item type from the past 30 days.")]
        [Category("Data Settings")]
        public bool ExportItemInventoryChanges { get; set; }

        /// <summary>
        /// When true, the per-site summary request asks for all columns and the whole row is
        /// attached to each site entry. When false, only the columns used by the join are
        /// requested.
        /// </summary>
        [DisplayName("Export Item Inventory Summary")]
        [Description("Optionally export the inventory summary for each item site location in the output.")]
        [Category("Data Settings")]
        public bool ExportItemInventorySummary { get; set; }

        /// <summary>
        /// When true, the all-sites request asks for all columns and the whole row is attached to
        /// the item. When false, only the five columns read in the join are requested.
        /// </summary>
        [DisplayName("Export Item Inventory Summary All Sites")]
        [Description("Optionally include the inventory summary all sites report for each item in the output.")]
        [Category("Data Settings")]
        public bool ExportItemInventorySummaryAllSites { get; set; }

        /// <summary>
        /// When true, item types are fetched and attached to each item whose ItemCode matches
        /// exactly.
        /// </summary>
        [DisplayName("Export Item Types")]
        [Description("Optionally export the item type data associated with each inventory item.")]
        [Category("Data Settings")]
        public bool ExportItemTypes { get; set; }

        /// <summary>
        /// Becomes the client channel's OperationTimeout in whole minutes. The default 10 gives a
        /// 10-minute limit per call.
        /// </summary>
        [DisplayName("Timeout (In Minutes)")]
        [Description("Amount of time (in minutes) to allow Quaberia to run an operation")]
        [Category("Export Settings")]
        public int ExportTimeout { get; set; }

        /// <summary>
        /// Opened for writing before any API call. At the end it receives the serialized Inventory
        /// list.
        /// </summary>
        [DisplayName("Output File")]
        [Description("The file to save downloaded records to")]
        [Category("File Settings")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Passed with the time of the previous call to the delay helper before every page request,
        /// in every GetData call.
        /// </summary>
        [DisplayName("API Call Delay")]
        [Description("The number of seconds to wait between sending requests to the Peoplevox API")]
        [Category("Peoplevox Settings")]
        public int ApiCallDelay { get; set; }

        /// <summary>
        /// Serves both as the page size sent to the API and as the paging stop test: a page holding
        /// fewer records ends the loop. If null, the run throws before any request.
        /// </summary>
        [DisplayName("Items Per Page")]
        [Description("Specify the amount of items to import/export per page.")]
        [Category("Peoplevox Settings")]
        public int? ItemsPerPage { get; set; }

        /// <summary>
        /// Filters written against inventory-report column names, such as a field of "[On hand]".
        /// Each request rewrites, filters or passes them on, so the same clause can reach the API
        /// under different field names.
        /// </summary>
        [DisplayName("Search Clauses")]
        [Description("Optionally apply search clauses to your export")]
        [TypeConverter(typeof(SearchClauseConverter))]
        [Category("Peoplevox Settings")]
        public List<SearchClause> SearchClauses { get; set; }

        /// <summary>
        /// Keys are inventory-report column names as they appear in a clause field once the
        /// brackets are stripped. Values are the field names used for the "Item types" request. A
        /// clause on a column not listed here is dropped from that request.
        /// </summary>
        private Dictionary<string, string> InventoryReportColumnToItemTypeTemplateFieldMapping = new Dictionary<string, string>()
        {
            { "Item code", "ItemCode" },
            { "Item name", "Name" },
            { "On hand", "OnHand" },
            { "Allocated", "Allocated" },
            { "Available", "Available" },
            { "Item Barcode", "Barcode" },
            { "Description", "Description" },
            { "Default economic order quantity", "DefaultEconomicOrderQuantity" },
            { "Default lead time", "DefaultLeadTime" },
            { "Default suppliers part number", "DefaultSuppliersPartNumber" },
            { "Has serial number", "HasSerialNumber" },
            { "Use manufacturers serial number", "UseManufacturersSerialNumber" },
            { "Reorder point", "ReorderPoint" },
            { "Traceability", "Traceability" },
            { "Shelf life", "ShelfLife" },
            { "Default number of items per container", "DefaultNumberItemsPerContainer" },
            { "Default number of items per outercase", "DefaultNumberItemsPerOutercase" },
            { "Buy price", "BuyPrice" },
            { "Wholesale price", "WholesalePrice" },
            { "Retail price", "RetailPrice" },
            { "Weight", "Weight" },
            { "Weight unit of measure", "WeightMeasure" },
            { "Item type group", "ItemGroup" },
            { "Unit of measure", "UnitOfMeasure" },
            { "Policy name", "PickPolicy" },
            { "Height", "Height" },
            { "Width", "Width" },
            { "Depth", "Depth" },
            { "Dimensions unit of measure", "DimensionMeasure" },
            { "Tags", "Tags" },
            { "Attribute1", "Attribute1" },
            { "Attribute2", "Attribute2" },
            { "Attribute3", "Attribute3" },
            { "Attribute4", "Attribute4" },
            { "Attribute5", "Attribute5" },
            { "Attribute6", "Attribute6" },
            { "Attribute7", "Attribute7" },
            { "Attribute8", "Attribute8" },
            { "Attribute9", "Attribute9" },
            { "Attribute10", "Attribute10" },
            { "Attribute11", "Attribute11" },
            { "Attribute12", "Attribute12" },
            { "Attribute13", "Attribute13" },
            { "Attribute14", "Attribute14" },
            { "Attribute15", "Attribute15" }
        };

        /// <summary>
        /// Same role for the "Incremental Changes Report v1" request. "Site reference" maps to
        /// itself, so site filters still reach the changes report.
        /// </summary>
        private Dictionary<string, string> InventoryReportColumnToInventoryChangesReportColumn = new Dictionary<string, string>()
        {
            { "Item code", "Item code" },
            { "Item name", "Item name" },
            { "On hand", "Item current on hand quantity" },
            { "Allocated", "Item current allocated quantity" },
            { "Available", "Item current available quantity" },
            { "Item Barcode", "Item barcode" },
            { "Description", "Item Description" },
            { "Default economic order quantity", "Item Default economic order quantity" },
            { "Default lead time", "Item Default lead time" },
            { "Default suppliers part number", "Item Default suppliers part number" },
            { "Has serial number", "Item Has serial number" },
            { "Use manufacturers serial number", "Item use manufacturers serial number" },
            { "Reorder point", "Item Reorder point" },
            { "Traceability", "Item Traceability" },
            { "Shelf life", "Item Shelf life" },
            { "Default number of itms per container", "Item Default number of items per container" },
            { "Default number of items per outercase", "Item Default number of items per outercase" },
            { "Buy price", "Item Buy price" },
            { "Wholesale price", "Item wholesale price" },
            { "Retail price", "Item Retail price" },
            { "Weight", "Item Weight" },
            { "Height", "Item Height" },
            { "Width", "Item Width" },
            { "Depth", "Item Depth" },
            { "Item type group", "Item type group" },
            { "Unit of measure", "Item Unit of measure" },
            { "Dimensions unit of measure", "Item Dimensions unit of measure" },
            { "Tags", "Item Tags" },
            { "Attribute1", "Item Attribute 1" },
            { "Attribute2", "Item Attribute 2" },
            { "Attribute3", "Item Attribute 3" },
            { "Attribute4", "Item Attribute 4" },
            { "Attribute5", "Item Attribute 5" },
            { "Attribute6", "Item Attribute 6" },
            { "Attribute7", "Item Attribute 7" },
            { "Attribute8", "Item Attribute 8" },
            { "Attribute9", "Item Attribute 9" },
            { "Attribute10", "Item Attribute 10" },
            { "Attribute11", "Item Attribute 11" },
            { "Attribute12", "Item Attribute 12" },
            { "Attribute13", "Item Attribute 13" },
            { "Attribute14", "Item Attribute 14" },
            { "Attribute15", "Item Attribute 15" },
            { "Site reference", "Site reference" }
        };

        public ExportInventory()
        {
            // The defaults give a 1-second call delay, a 10-minute timeout, pages of 100, all
            // optional exports off and no search clauses.
            this.Name = "Export Inventory";
            this.ApiCallDelay = 1;
            this.ExportItemInventoryChanges = false;
            this.ExportItemInventorySummary = false;
            this.ExportItemInventorySummaryAllSites = false;
            this.ExportItemTypes = false;
            this.ExportTimeout = 10;
            this.ItemsPerPage = 100;
            this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "peoplevox_export_inventory.xml");
            this.SearchClauses = new List<SearchClause>();
        }

        /// <summary>
        /// The order matters: sites and both summaries must be loaded before the join loop, which
        /// iterates sitesRecords and scans the summary lists for every item.
        /// </summary>
        protected override void RunPeoplevoxInternal()
        {
            using (var outputFile = this.OutputFile.OpenWrite("Output File"))
            {
                var inventoryRecords = new Inventory();
                var inventoryChangesRecords = new InventoryChanges();
                var itemTypesRecords = new ItemTypes();
                var sitesRecords = new Sites();
                var inventorySummaryRecords = new List<InventorySummary>();
                var inventorySummaryAllSitesRecords = new List<InventorySummary>();

                // This check comes after the output file is already open but before any API call.
                if (this.ItemsPerPage == null) throw new Exception("You have not provided a value for filtering items per page.");

                var limit = this.ItemsPerPage.Value;

                this.PeoplevoxConnection.Client.InnerChannel.OperationTimeout = new TimeSpan(0, this.ExportTimeout, 0);

                // Gets site information first.
                this.Log.Info("Exporting site information... ");
                // Only the Site reference clauses, renamed to Reference, filter the site list.
                // throwException is true, so a failed page aborts the whole task.
                GetData<Site, Sites>(sitesRecords, null, limit, ComposeSiteSearchClause(), "Sites", false, true);

                this.Progress.Update(10);

                // Gets item type information second.
                if (this.ExportItemTypes)
                {
                    this.Log.Info("Exporting item types... ");
                    // A failed page here is logged, and the item types read up to that point are
                    // kept.
                    GetData<ItemType, ItemTypes>(itemTypesRecords, null, limit, ComposeSearchClauseFromMapping(this.InventoryReportColumnToItemTypeTemplateFieldMapping), "Item types", false, false);

                    this.Progress.Update(20);
                }

                // Gets item inventory changes.
                if (this.ExportItemInventoryChanges)
                {
                    this.Log.Info("Exporting item inventory changes... ");
                    // Uses the report endpoint with no column restriction. A failure is tolerated,
                    // as it is for item types.
                    GetData<InventoryChange, InventoryChanges>(inventoryChangesRecords, null, limit, ComposeSearchClauseFromMapping(this.InventoryReportColumnToInventoryChangesReportColumn), "Incremental Changes Report v1", true, false);

                    this.Progress.Update(40);
                }

                this.Log.Info("Exporting item inventory summary from all sites... ");
                // This request drives the output: each row it returns becomes one InventoryItem.
                // Site reference clauses are removed from it, and the other clauses are kept.
                GetData<InventorySummary, List<InventorySummary>>(inventorySummaryAllSitesRecords, !this.ExportItemInventorySummaryAllSites ? "[Item code],[Item name],[Allocated],[Available],[On hand]" : null, limit, ComposeItemInventorySummaryAllSitesSearchClause(), "Item inventory summary all sites", true, true);

                this.Progress.Update(65);

                this.Log.Info("Exporting item inventory summary... ");
                // When the full per-site record is not wanted, only the columns read in the join
                // are requested. The user's clauses are passed through unchanged.
                GetData<InventorySummary, List<InventorySummary>>(inventorySummaryRecords, !this.ExportItemInventorySummary ? "[Item code],[Item name],[Allocated],[Available],[On hand],[Site reference]" : null, limit, PeoplevoxApiHelper.ConvertSearchClausesToExportSettingString(this.SearchClauses), "Item inventory summary", true, true);

                this.Progress.Update(90);

                this.Log.Info("Formatting data... ");
                // The join step. For example, with sites S1 and S2 and item A stocked only at S1,
                // item A gets two site entries: S1 with its quantities and S2 with 0, 0, 0.
                foreach (var record in inventorySummaryAllSitesRecords)
                {
                    // Cancelling stops the join, but the items built so far are still counted and
                    // serialized below.
                    if (this.Progress.Cancelled)
                    {
                        this.LastResult = ResultCode.Fail;
                        break;
                    }

                    var item = new InventoryItem();
                    item.ItemCode = record.Item_code;
                    item.ItemName = record.Item_name;

                    // An empty or non-numeric value leaves the matching total at its default
                    // instead of failing the row.
                    if (int.TryParse(record.Allocated, out var allocated))
                    {
                        item.TotalAllocated = allocated;
                    }

                    if (int.TryParse(record.Available, out var available))
                    {
                        item.TotalAvailable = available;
                    }

                    if (int.TryParse(record.On_hand, out var onhand))
                    {
                        item.TotalOnHand = onhand;
                    }

                    if (this.ExportItemInventorySummaryAllSites)
                    {
                        item.InventorySummaryAllSites = record;
                    }

                    if (this.ExportItemTypes)
                    {
                        // String.Equals here is case-sensitive, so an item type whose code differs
                        // only in case is not attached.
                        item.ItemTypes = itemTypesRecords.Where(it => it.ItemCode.Equals(item.ItemCode)).ToList();
                    }

                    // For each item look up its inventory by site.
                    foreach (var site in sitesRecords)
                    {
                        // Every site gets an entry starting at zero, so each item lists every site
                        // even where no per-site row exists.
                        var itemSite = new InventorySite();
                        itemSite.Name = site.Name;
                        itemSite.Reference = site.Reference;
                        itemSite.Allocated = 0;
                        itemSite.Available = 0;
                        itemSite.OnHand = 0;

                        // A linear scan per item and site. The cost grows with items × sites ×
                        // per-site rows.
                        var matchingRecords = inventorySummaryRecords.Where(i => i.Item_code.Equals(record.Item_code) && i.Site_reference.Equals(site.Reference)).ToList();

                        if (matchingRecords != null && matchingRecords.Count > 0)
                        {
                            // If several rows share the same item code and site reference, only
                            // the first one is used.
                            var matchingRecord = matchingRecords[0];

                            if (int.TryParse(matchingRecord.Allocated, out var siteAllocated))
                            {
                                itemSite.Allocated = siteAllocated;
                            }

                            if (int.TryParse(matchingRecord.Available, out var siteAvailable))
                            {
                                itemSite.Available = siteAvailable;
                            }

                            if (int.TryParse(matchingRecord.On_hand, out var siteOnHand))
                            {
                                itemSite.OnHand = siteOnHand;
                            }

                            if (this.ExportItemInventorySummary)
                            {
                                itemSite.InventorySummary = matchingRecord;
                            }

                            if (this.ExportItemInventoryChanges)
                            {
                                // Changes are attached only inside this branch, so a site with no
                                // per-site summary row shows none even when changes exist for it.
                                itemSite.InventoryChanges = inventoryChangesRecords.Where(c => c.Item_code.Equals(record.Item_code) && c.Site_reference.Equals(site.Reference)).ToList();
                            }
                        }

                        // The entry is added whether or not a matching row was found.
                        item.Sites.Add(itemSite);
                    }

                    // Add item object to result set.
                    inventoryRecords.Add(item);
                }

                this.Progress.Update(100);
                // OutCount is the number of items, one per all-sites summary row processed, not
                // the number of API rows read.
                this.OutCount = inventoryRecords.Count;
                // Written to the stream opened at the start. The using block disposes it once this
                // returns or throws.
                SerializeStreamHelper.Serialize<Inventory>(outputFile, inventoryRecords);
            }
        }

        protected override string Template()
        {
            // Returns the same template name that the per-site summary request in this class uses.
            return "Item inventory summary";
        }

        /// <summary>
        /// Pages through one template and appends every successful page to records. For example,
        /// with a page size of 100 and 237 matches, pages of 100, 100 and 37 mean three calls. With
        /// exactly 200 matches, a third call returns 0 rows and ends the loop. The report flag
        /// picks both the request type and the endpoint.
        /// </summary>
        private void GetData<PVXObject, ListOfPVXObject>(ListOfPVXObject records, string columns, int itemsPerPage, string searchClause, string template, bool report, bool throwException)
            where PVXObject : BaseObject, new()
            where ListOfPVXObject : List<PVXObject>, new()
        {
            var count = 0;
            // Null on the first page, so the delay helper has no previous call time.
            DateTime? apiCall = null;

            // One request object serves every page. GetResponse only changes its PageNo.
            var request = this.GetRequest(columns, itemsPerPage, searchClause, template, report);
            // Holds the last successful page across iterations, because the loop condition tests
            // its count.
            var recordsResult = new ListOfPVXObject();
            var responseResult = new IntegrationResponse();

            if (!String.IsNullOrEmpty(searchClause))
            {
                this.Log.Debug(searchClause, LogLevelEnum.Task);
            }

            do
            {
                // Checked before each page, so cancelling aborts with an exception rather than
                // returning partial data.
                if (this.Progress.Cancelled)
                {
                    this.LastResult = ResultCode.Fail;

                    throw new Exception("Task cancelled.");
                }

                PeoplevoxApiHelper.HandleApiCallDelay(this.ApiCallDelay, apiCall);

                // Pages are numbered from 1 because the counter is incremented before use.
                responseResult = this.GetResponse(request, ++count, report);

                this.Log.Debug(string.Format("Exporting page {0}", count), LogLevelEnum.Task);

                apiCall = DateTime.Now;

                // A ResponseId of 0 is the only value treated as success. Detail is then parsed
                // into typed records.
                if (responseResult.ResponseId == 0)
                {
                    recordsResult = new PeoplevoxSerializeHelper().Serialize<PVXObject, ListOfPVXObject>(responseResult.Detail);

                    records.AddRange(recordsResult);
                }
                else
                {
                    // Required fetches (sites and both summaries) throw the API's Detail text.
                    // Optional ones log it and keep the pages already read.
                    if (throwException)
                    {
                        throw new Exception(responseResult.Detail);
                    }

                    // A failed page ends the paging; the pages read before it are kept.
                    this.Log.Error(string.Format("Failed to retrieve all {0} from Peoplevox successfully. The following response was received from the API: {1}", template, responseResult.Detail));
                    break;
                }
            }
            while (recordsResult.Count == itemsPerPage);
        }

        /// <summary>
        /// Builds the request object for GetData. Columns can only be set on report requests, and
        /// only when non-empty, so null or "" means all columns. The result is typed as object, and
        /// GetResponse casts it back using the same report flag.
        /// </summary>
        private object GetRequest(string columns, int itemsPerPage, string searchClause, string template, bool report)
        {
            if (report)
            {
                var request = new GetReportRequest();

                if (!String.IsNullOrEmpty(columns))
                {
                    request.Columns = columns;
                }

                request.ItemsPerPage = itemsPerPage;
                request.SearchClause = searchClause;
                request.TemplateName = template;

                return request;
            }
            else
            {
                return new GetRequest()
                {
                    ItemsPerPage = itemsPerPage,
                    SearchClause = searchClause,
                    TemplateName = template
                };
            }
        }

        private IntegrationResponse GetResponse(object request, int pageNo, bool report)
        {
            // The report flag must match the one passed to GetRequest, or the cast below throws
            // InvalidCastException.
            if (report)
            {
                var req = (GetReportRequest)request;
                req.PageNo = pageNo;

                return this.PeoplevoxConnection.Client.GetReportData(this.PeoplevoxConnection.Credentials, req);
            }
            else
            {
                var req = (GetRequest)request;
                req.PageNo = pageNo;

                return this.PeoplevoxConnection.Client.GetData(this.PeoplevoxConnection.Credentials, req);
            }
        }

        /// <summary>
        /// Renames clause fields through mapping and returns "" when nothing maps, meaning no
        /// filter. For example, "[On hand]" becomes "OnHand" for item types. An unmapped top-level
        /// clause is dropped together with all its sub-clauses.
        /// </summary>
        private string ComposeSearchClauseFromMapping(Dictionary<string, string> mapping)
        {
            if (this.SearchClauses != null && this.SearchClauses.Count > 0)
            {
                var newSearchClauses = new List<SearchClause>();
                var clonedSearchClauses = CloneSearchClauses();

                foreach (var sc in clonedSearchClauses)
                {
                    // Strips the brackets so the field can be looked up by plain column name.
                    var clauseField = sc.Field.ToString().Replace("[", "").Replace("]", "");

                    if (mapping.ContainsKey(clauseField))
                    {
                        // The top-level field is written without brackets, while mapped sub-clause
                        // fields below are wrapped in brackets.
                        var newClause = new SearchClause(mapping[clauseField], sc.Literal, sc.Operator, sc.Comparison, (string)sc.Value);
                        newSearchClauses.Add(newClause);

                        if (sc.SubSearchClauses.Count > 0)
                        {
                            foreach (var subSc in sc.SubSearchClauses)
                            {
                                // Only sub-clauses whose field also maps are kept. Others under a
                                // mapped clause are silently left out.
                                var subClauseField = subSc.Field.ToString().Replace("[", "").Replace("]", "");

                                if (mapping.ContainsKey(subClauseField))
                                {
                                    var newSubClause = new SubSearchClause($"[{mapping[subClauseField]}]", subSc.Literal, subSc.Operator, subSc.Comparison, (string)subSc.Value);
                                    newClause.SubSearchClauses.Add(newSubClause);
                                }
                            }
                        }
                    }
                }

                if (newSearchClauses.Count > 0)
                {
                    return PeoplevoxApiHelper.ConvertSearchClausesToExportSettingString(newSearchClauses);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Keeps only the Site reference clauses and renames their field to Reference. Returns ""
        /// when there are none, so all sites are fetched.
        /// </summary>
        private string ComposeSiteSearchClause()
        {
            if (this.SearchClauses != null && this.SearchClauses.Count > 0)
            {
                var newSearchClauses = CloneSearchClauses().Where(sc => sc.Field.ToString().Contains("Site reference")).ToList();

                if (newSearchClauses != null && newSearchClauses.Count > 0)
                {
                    // Have to reset field here to work with Site report.
                    foreach (var sc in newSearchClauses)
                    {
                        // Every sub-clause is renamed too, whatever its original field was.
                        sc.Field = "Reference";

                        if (sc.SubSearchClauses.Count > 0)
                        {
                            foreach (var subSc in sc.SubSearchClauses)
                            {
                                subSc.Field = "Reference";
                            }
                        }
                    }

                    return PeoplevoxApiHelper.ConvertSearchClausesToExportSettingString(newSearchClauses);
                }
            }

            return string.Empty;
        }

        private string ComposeOutstandingAllocationsSearchClause()
        {
            List<SearchClause> newSearchClauses = new List<SearchClause>();
            newSearchClauses.Add(new SearchClause("[Quantity allocated]", true, OperatorEnum.AND, ComparisonEnum.GreaterThan, "0"));

            if (this.SearchClauses != null && this.SearchClauses.Count > 0)
            {
                var extraClauses = CloneSearchClauses().Where(sc => sc.Field.ToString().Contains("Item code") || sc.Field.ToString().Contains("Site reference")).ToList();

                if (extraClauses != null && extraClauses.Count > 0)
                {
                    newSearchClauses.AddRange(extraClauses);
                }
            }

            return PeoplevoxApiHelper.ConvertSearchClausesToExportSettingString(newSearchClauses);
        }

        /// <summary>
        /// If no clause mentions Site reference, the configured list goes to the helper as-is.
        /// Otherwise those clauses are removed from the cloned list, and the rest is converted.
        /// </summary>
        private string ComposeItemInventorySummaryAllSitesSearchClause()
        {
            if (this.SearchClauses != null && this.SearchClauses.Count > 0)
            {
                var newSearchClauses = CloneSearchClauses();
                var siteSearchClause = newSearchClauses.Where(sc => sc.Field.ToString().Contains("Site reference")).ToList();

                if (siteSearchClause != null && siteSearchClause.Count > 0)
                {
                    foreach (var clause in siteSearchClause)
                    {
                        // Only top-level clauses are removed. A Site reference sub-clause under
                        // another field stays in.
                        newSearchClauses.Remove(clause);
                    }

                    return PeoplevoxApiHelper.ConvertSearchClausesToExportSettingString(newSearchClauses);
                }
            }

            return PeoplevoxApiHelper.ConvertSearchClausesToExportSettingString(this.SearchClauses);
        }

        private List<SearchClause> CloneSearchClauses()
        {
            // The Compose methods rename and remove items in the list returned here, not in the
            // task's SearchClauses property.
            return this.SearchClauses.Select(sc => sc.Clone()).ToList();
        }
    }
}
